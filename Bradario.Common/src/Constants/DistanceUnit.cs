/*
 * Distance units. Miles is the only member, so it is also the default.
 */
namespace Bradario.Common.Constants
{
  using System.ComponentModel;

  public enum DistanceUnit
  {
    [Description("Miles")]
    Miles
  }
}
