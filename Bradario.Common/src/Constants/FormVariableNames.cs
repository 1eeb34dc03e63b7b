/*
 * One form field name, kept as a shared constant.
 */
namespace Bradario.Common.Constants
{
    public sealed class FormVariableNames
    {
        public const string Ticket = "ticket";
    }
}
