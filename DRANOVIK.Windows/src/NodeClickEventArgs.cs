using System;
using DRANOVIK.DS3.Core.Inverters;
using Telerik.WinControls.UI;

namespace DRANOVIK.Windows
{
    /// <summary>
    /// Event data naming the tree node that was selected, shown or deleted, and the registration it
    /// stands for.
    /// </summary>
    public class NodeClickEventArgs : EventArgs
    {
        public RadTreeNode Node { get; set; }

        public IInverterRegistration Registration { get; set; }
    }
}
