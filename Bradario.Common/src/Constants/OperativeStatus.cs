/*
 * Run states of a process; Waiting is 0, so an unset status reads as Waiting.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum OperativeStatus
    {
        Waiting,
        Running,
        Paused,
        Stopped,
        Interrupted
    }

}
