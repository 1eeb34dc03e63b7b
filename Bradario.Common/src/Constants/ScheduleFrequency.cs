/*
 * Recurrence intervals from hourly to yearly; None, with value 0, is the default.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum ScheduleFrequency
    {
        None,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Quarterly,
        Yearly
    }
}
