/*
 * Comparison kinds whose Description holds the operator symbol. None is zero and has no symbol.
 */
namespace Bradario.Common.Constants
{
  using System.ComponentModel;

  public enum EqualityType
  {
    None = 0,
    [Description("=")]
    EqualTo,
    [Description("!=")]
    NotEqualTo,
    [Description("<")]
    LessThan,
    [Description(">")]
    GreaterThan
  }
}
