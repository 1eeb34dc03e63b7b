/*
 * Identifies client applications by fixed integers, with None as zero.
 */
namespace Bradario.Common.Constants
{

  public enum ClientApplication
  {
    None = 0,
    Security = 1,
    SecurityTestApplication = 2,
    BillsReminder = 3
  }
}
