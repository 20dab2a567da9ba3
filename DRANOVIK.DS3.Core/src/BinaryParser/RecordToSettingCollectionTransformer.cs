/*
 * Turns the records of a binary log file into setting values, one record per call. The constructor
 * pairs each data description of the file with the first supported setting whose protocol
 * implementation has the same command and read sub-command, and keeps the pairs in description
 * order. GetNextRecordAsSettingsCollection decodes the record at the current pointer with each
 * pair's read command and then advances the pointer, so repeated calls return successive records.
 */
using System;
using System.Collections.Generic;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.BinaryParser
{
    public class RecordToSettingCollectionTransformer
    {
        private readonly BinFile binaryFile;
        private readonly IInverter inverter;
        /// <summary>
        /// Index of the next record to decode; it goes back to 0 once the calls pass the last
        /// record.
        /// </summary>
        private int pointer = 0;
        private readonly InverterSettingCollection allSupportedSettings;
        private readonly IProtocol inverterProtocol;
        private readonly List<SettingImplementationDescriptionTripple> settingImplementationDescriptionCollection = new List<SettingImplementationDescriptionTripple>();
        private readonly List<int> dataIndices = new List<int>();

        public RecordToSettingCollectionTransformer(BinFile binaryFile, IInverter inverter)
        {
            this.binaryFile = binaryFile;
            this.inverter = inverter;
            this.allSupportedSettings = this.inverter.Type.GetSupportedSettings(this.inverter);
            this.inverterProtocol = Context.Get<IProtocolManager>().FindBestProtocol(null, this.inverter.Identification);
            List<DataDescription> descriptions = this.binaryFile.GetDataDescription();
            int descriptionIndex = -1;
            foreach (DataDescription description in descriptions)
            {
                descriptionIndex++;
                byte command = description.Command;
                byte subCommnand = description.SubCommand;
                foreach (InverterSetting setting in this.allSupportedSettings)
                {
                    ISettingImplementation settingImplementation = this.inverterProtocol.FindSettingImplementation(this.inverter, setting.ID);
                    // A description with no matching setting is left out of the list, and the
                    // break keeps only the first match for each description.
                    if (settingImplementation != null && command == settingImplementation.CommandID && subCommnand == settingImplementation.ReadSubCommandID)
                    {
                        this.settingImplementationDescriptionCollection.Add(new SettingImplementationDescriptionTripple(setting, settingImplementation, description));
                        this.dataIndices.Add(descriptionIndex);
                        break;
                    }
                }
            }
        }

        public InverterSettingValueDictionary GetNextRecordAsSettingsCollection()
        {
            InverterSettingValueDictionary tmpSettings = new InverterSettingValueDictionary();
            List<Record> records = this.binaryFile.GetRecords();
            try
            {
                // Past the last record the list indexer throws ArgumentOutOfRangeException, which
                // is caught below; that call returns an empty dictionary and the next call starts
                // again at the first record.
                Record record = records[this.pointer];
                int i = 0;
                foreach (SettingImplementationDescriptionTripple item in this.settingImplementationDescriptionCollection)
                {
                    InverterSetting src = item.Setting;
                    // Data is read by position, so each pair reads the datum at its description's
                    // position in the file, and the record's data must follow that same order.
                    Datum datum = record.Data[this.dataIndices[i]];
                    // Only a datum whose Valid field is zero is decoded; any other Valid value,
                    // and any failure while decoding, is stored as 0.
                    if (datum.Valid == 0)
                    {
                        ISettingCommand cmd = item.Implementation.CreateReadCommand();
                        cmd.Setting = src;
                        byte[] value = AdaptByteOrder(datum.Value, cmd);
                        object val;
                        try
                        {
                            cmd.DeserializeCommandData(value);
                            val = cmd.GetValue();
                        }
                        catch
                        {
                            val = 0;
                        }
                        // Results are keyed by the implementation's ID, not by the setting's ID.
                        tmpSettings.Add(item.Implementation.ID, new InverterSettingValue(src, val));
                    }
                    else
                    {
                        tmpSettings.Add(item.Implementation.ID, new InverterSettingValue(src, 0));
                    }
                    i++;
                }
                this.pointer++;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                this.pointer = 0;
            }
            return tmpSettings;
        }

        /// <summary>
        /// Chooses the byte order from the command's ToString result, which for a type without an
        /// override is its full type name. The listed date, time and version commands keep the
        /// stored order, and every other command has its bytes reversed, so 01 02 becomes 02 01.
        /// List.Reverse works in place, so the datum's own list is reversed as well.
        /// </summary>
        private static byte[] AdaptByteOrder(List<byte> value, ISettingCommand dataType)
        {
           //case G3 specific commands
                switch (dataType.ToString())
                   {
                        case "DRANOVIK.DS3.Protocols.Common.Commands.AcFirmwareUpdateCommand":
                        case "DRANOVIK.DS3.Protocols.Common.Commands.CommandSetVersionSettingCommand":
                        case "DRANOVIK.DS3.Protocols.Common.Commands.DateSettingCommand":
                        case "DRANOVIK.DS3.Protocols.Common.Commands.ExtendedDateSettingCommand":
                        case "DRANOVIK.DS3.Protocols.Common.Commands.FirmwareVersionSettingCommand":
                        case "DRANOVIK.DS3.Protocols.Common.Commands.HardwareVersionSettingCommand":
                        case "DRANOVIK.DS3.Protocols.Common.Commands.TimeSettingCommand":
                            break;
                     default:
                            value.Reverse();
                        break;
                  }
          return value.ToArray();
    } 
    }
}
