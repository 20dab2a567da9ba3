using System;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Event data of IInverter.SettingChanged: the setting, its new value, and whether the editors
    /// showing it should mark it as changed.
    /// </summary>
    public class InverterSettingChangedEventArgs : EventArgs
    {
        public InverterSettingChangedEventArgs(InverterSetting setting, object newValue, bool setChanged)
        {
            this.Setting = setting;
            this.NewValue = newValue;
            this.SetChanged = setChanged;
        }

        public InverterSetting Setting { get; protected set; }

        public object NewValue { get; protected set; }

        /// <summary>
        /// True when the value counts as an edit not yet stored, as with IInverter.SetSetting.
        /// </summary>
        public bool SetChanged { get; protected set; }
    }
}
