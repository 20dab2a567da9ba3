/*
 * Contract for one panel in a chain of installation panels: it returns the next and previous
 * panels, updates or resets setting values, and gives an inverter.
 */
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.Windows.InverterInstallationControl
{
    public interface IInstallationPanel
    {
        BaseInstallationPanel GetNextControlPanel();
        BaseInstallationPanel GetPreviousControlPanel();
        InverterSettingValueDictionary UpdateSettings();
        InverterSettingValueDictionary ResetSettings();
        IInverter GetInverter();

        bool IsLastPanel();
    }
}
