/*
 * Names the two logical connectives: AND is 0 and OR is 1.
 */
namespace Bradario.Common.Constants
{
  public enum BooleanOperation
  {
    AND,
    OR
  }
}
