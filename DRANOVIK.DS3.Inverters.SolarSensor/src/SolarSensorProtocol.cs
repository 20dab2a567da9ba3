using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Inverters.SolarSensor
{
    /// <summary>
    /// Implements the SolarSensor protocol of DS3
    /// </summary>
    public class SolarSensorProtocol : GenericProtocol
    {
        /// <summary>
        /// Detect if a certain device is supported
        /// </summary>
        /// <param name="inverterInterface">The interface the device is attached to</param>
        /// <param name="inverter">The identification of the device to be detected</param>
        /// <returns>Indication wether the device is supported</returns>
		public override Core.Common.SupportIndication GetInverterSupport (IInterface inverterInterface, InverterIdentification inverter)
		{
            // A null identification is reported as unsupported rather than throwing, so detection
            // can keep going over other devices.
            if (inverter == null)
                return Core.Common.SupportIndication.NotSupported;

            // Only an exact, case-sensitive part number match counts; any other value falls
            // through to NotSupported.
            if (inverter.PartNumber == "SolarSensor")
                return Core.Common.SupportIndication.Exact;

			return Core.Common.SupportIndication.NotSupported;
		}

        /// <summary>
        /// Creates a device finder that allows to find SolarSensor devices
        /// </summary>
        /// <param name="port">The port to use fro the search</param>
        /// <param name="configuration">The configuration for the search</param>
        /// <returns>The search object</returns>
		public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
		{
			return new SolarSensorFinder(port, this, configuration);
		}

        /// <summary>
        /// Open a connection to a device
        /// </summary>
        /// <param name="inverter">The device to open the connection for</param>
        /// <param name="connection">The connection to open</param>
		public override void Connect(IInverter inverter, IConnection connection)
		{
            // Update status
            inverter.SetStatus(InverterStatus.Connecting);
            // Any failure while opening leaves the device Offline instead of propagating, so the
            // caller sees no exception and must check the status.
            try
            {
                // Open the conenction
                connection.Open();

                // Update status
                inverter.SetStatus(InverterStatus.Online);
            }
            catch (System.Exception)
            {
                // Update status
                inverter.SetStatus(InverterStatus.Offline);
            }
		}
    }
};
