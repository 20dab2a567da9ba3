/*
 * Event data carrying one settable text that describes a command.
 */
using System;

namespace DRANOVIK.DS3.Core.Views
{
    public class EditorEventArgs : EventArgs
    {
        public string CommandDescription
        {
            get;
            set;
        }
    }
}
