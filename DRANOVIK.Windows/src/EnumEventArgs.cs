/*
 * Event argument classes that each carry one enum value: one reports how a self-test ended, the
 * other which connection input is needed.
 */
using System;

namespace DRANOVIK.Windows
{
    public class SelfTestEndingEventArgs : EventArgs
    {
        public EndingType Ending { get; set; }
    }

    public class InputNeededEventArgs : EventArgs
    {
        public InputNeededType Input { get; set; }
    }

    public enum EndingType
    { 
        Succeeded,
        Error,
        OffLine,
        UserClear
    }

    public enum InputNeededType
    {
        Interface,
        Port,
        BaudRate
    }

    
}
