/*
 * Host bound to a view tab and an inverter, exposing the Windows Forms control that holds its
 * content.
 */
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows
{
    public interface IViewContainer
    {
        void Initialize(IViewTabControl viewTab, IInverter inverter);

        IViewTabControl ViewTab { get; }

        IInverter Inverter { get; }

        Control GetContainer();
    }
}
