/*
 * Pairs a label with a parameterless callback; both come from the constructor and stay replaceable
 * through public setters.
 */
using System;

namespace Bradario.Framework.GDK.Controls.Views
{
    public class EditorViewAction
    {
        public EditorViewAction(string actionLabel, Action action)
        {
            ActionLabel = actionLabel;
            Action = action;
        }

        public Action Action
        {
            get;
            set;
        }

        public string ActionLabel
        {
            get;
            set;
        }
    }
}
