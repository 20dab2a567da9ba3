/*
 * Probes a communication line one address at a time over a single opened connection, sending an
 * irradiation command to each address and registering every address that answers successfully as a
 * sensor. Each sensor found is added to the shared found list and announced to listeners, and
 * progress is reported as the address climbs toward 254. The scan stops on cancel, on a handler's
 * cancel, on reaching the count limit, or at the last address. The connection is closed and the
 * flags are reset before completion is signalled.
 */
using System;
using System.Threading;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Inverters.SolarSensor.Commands;

namespace DRANOVIK.DS3.Inverters.SolarSensor
{
    public class SolarSensorFinder : InverterFinder
    {
        #region Constructors
        public SolarSensorFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
            : base(port, protocol, configuration)
        {            
        }
        #endregion

        #region IInverterFinder
        public override IInverter FindInverter(InverterIdentification identification)
        {
            // Always returns null, so this finder cannot look up a single known sensor directly.
            return null;
        }
        #endregion

        #region InverterFinder
        protected override void FindInternally()
        {
            // A limit of zero means no count limit, because the loop checks the found count only
            // when the limit is nonzero.
            FindInternally(0);
        }

        protected override void FindInternally(int limit)
        {
            IsSearching = true;                
            IConnection connection = Port.GetConnection();
            try
            {
                try
                {
                    connection.Open();
                    CheckBufferSize(connection);

                    // StartAddress is advanced in place, so after the scan it holds the last
                    // address that was probed.
                    while (!IsCanceling)
                    {
                        IrradiationCommand command = new IrradiationCommand { Configuration = Configuration, AddressID = StartAddress, CommandID = 0x00, SubCommandID = 0x00, Setting = new InverterSetting { DataType = typeof( Double ) } };
                        connection.ExecuteCommand(command);
                        CheckBufferSize(connection);

                        if (command.State == CommandState.Success)
                        {                                                        
                            InverterIdentification foundInverter = new InverterIdentification { Address = StartAddress, PartNumber = "SolarSensor", ID = string.Format("SolarSensor{0}", StartAddress) };

                            IInverter inverter = CreateInverterInstance(foundInverter);
                            if (inverter != null)
                            {
                                LastFoundAddress = StartAddress;
                                FoundInverters.Add(inverter);

                                InverterFinderEventArgs args = new InverterFinderEventArgs(this, inverter) { Count = FoundInverters.Count, Percentage = GetProgressPercentage() };
                                OnInverterFound(args);
                                if (args.Cancel)
                                    break;
                                // This skip is added on top of the usual increment at the end of
                                // the loop: for example, at address 10 with a skip of 2, the next
                                // probe goes to address 13.
                                StartAddress += args.AddressesToSkip;
                                if ((limit != 0) && (FoundInverters.Count >= limit))
                                    break;
                            }
                        }                            
                        Thread.Sleep(50);

                        // Uses integer division, so address 127 gives 63 percent, and an event is
                        // raised only when that value changes.
                        int percent = ((StartAddress * 100) / 254);
                        if (ProgressPercentage != percent)
                        {
                            OnProgressChanged(new FinderProgressEventArgs(this, percent));
                            ProgressPercentage = percent;
                        }
                        // The check runs before the increment, so address 254, or LastAddress when
                        // it is above zero, is still probed.
                        if ((StartAddress >= 254) || ((LastAddress > 0) && (StartAddress >= LastAddress)))
                            break;
                        StartAddress++;
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {                
                connection.Close();
            }
            // These flags are reset and completion is signalled even when an exception ended the
            // scan early.
            IsSearching = false;
            IsCanceling = false;
            OnSearchCompleted(EventArgs.Empty);                
        }
        #endregion
    }
}
