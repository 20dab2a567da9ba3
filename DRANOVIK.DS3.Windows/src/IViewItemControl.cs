/*
 * Contract for a control that displays one view item of an inverter within an owning view tab.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Windows
{
    public interface IViewItemControl
    {
        void Initialize(IInverter inverter, IInverterType type, IViewTabControl viewControl, ViewItem item);
        IInverter Inverter { get; }
        /// <summary>
        /// Settable, unlike the other properties, so the owning tab can be reassigned after
        /// Initialize.
        /// </summary>
        IViewTabControl ViewControl { get; set; }
        ViewItem Item { get; }
    }
}
