/*
 * Describes the SolarSensor device type. It registers under the ID 'SolarSensor', reports exact
 * support for identifications with that part number and leaves other part numbers to the base
 * type. Each call to collect measurements returns a single irradiation value.
 */
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Inverters.SolarSensor;
using DRANOVIK.DS3.Inverters.SolarSensor.Commands;
using DRANOVIK.DS3.Protocols.Common.Commands;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.SolarSensor
{
    public class SolarSensorType : BaseInverterType
    {
        public SolarSensorType()
        {
            ID = "SolarSensor";
        }

        public override Core.Common.SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            if (identification.PartNumber == "SolarSensor")
                return Core.Common.SupportIndication.Exact;

            return base.GetInverterSupport(identification);
        }
		
        public override InverterSettingValueCollection CollectMeasurements(IInverter inverter, string settings)
        {
			// The settings argument is ignored; only the Irradiation setting is loaded, and its
			// value is paired with the matching supported-setting descriptor in a one-item
			// collection.
			inverter.LoadSettings(true, false, new string[] {"Irradiation"});
            var setting = FindSupportedSetting(inverter, "Irradiation");
            var value = inverter.GetSettingValueValue("Irradiation");
            var single = new InverterSettingValue(setting, value);

            var inverterSettings = new InverterSettingValueCollection();
            inverterSettings.Add(single);

            return inverterSettings;  
        }
    } ;
}
