/*
 * Writes a device setup text file from a set of setting values. The protocol for the inverter's
 * identification is looked up once in the constructor. CreatSetupFile writes a two-line header and
 * then, for each setting, builds the protocol's write command, puts the command and write
 * sub-command bytes in front of its data, appends a CRC and writes the bytes as one line of hex
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.ConfigFileCreator
{
    public class SettingsFilePrinter
    {
        private TextWriter datFile;
        private IInverter inverter;
        private IProtocol inverterProtocol;

        //Constructor
        public SettingsFilePrinter(IInverter inverter)
        {
            this.inverter = inverter;
            inverterProtocol = Context.Get<IProtocolManager>().FindBestProtocol(null, this.inverter.Identification);
        }

        //Starting the method to write all Infos in one File
        public void CreatSetupFile(string filename, InverterSettingValueDictionary settings)
        {
                datFile = File.CreateText(filename);
                try
                {
                // The name line of the header always reads "undefined".
                CreateHeader("undefined");

                foreach (KeyValuePair<string, InverterSettingValue> item in settings)
                {
                    ISettingImplementation specificSetting = this.inverterProtocol.FindSettingImplementation(this.inverter, item.Key);
                    ICommand command = this.inverterProtocol.CreateSettingWriteCommand(this.inverter, item.Value);
                    IProtocolCommand protocolCommand = command as IProtocolCommand;
                    // A setting whose command is not an IProtocolCommand produces no line.
                    if (protocolCommand != null)
                    {
                        byte[] data = protocolCommand.SerializeCommandData();
                        // Convert.ToByte needs both IDs to lie in 0 to 255.
                        List<byte> bytesToSend = new List<byte>() { Convert.ToByte(specificSetting.CommandID), Convert.ToByte(specificSetting.WriteSubCommandID) };
                        bytesToSend.AddRange(data);
                        byte[] crc = this.ComputeCrc(bytesToSend.ToArray(), false);
                        bytesToSend.AddRange(crc);                
                        // BitConverter gives text such as "0A-1B-C1-C0", and the dashes then
                        // become spaces.
                        string line = BitConverter.ToString(bytesToSend.ToArray());
                        line = line.Replace("-", " ");
                        datFile.WriteLine(line);
                    }
                }
                }
                finally
                {
            datFile.Close();
                }
        }

        //Creating the Header with Name of Inverter and Date
        private void CreateHeader(string eoe)
        {
            datFile.WriteLine(string.Format("Setup configuration for: {0}", eoe));
            DateTime currentTime = DateTime.Now;
            // Day and month are padded to two digits, so day 5 of month 3 gives 05.03 followed by
            // the year.
            string createDate = string.Format("{0:d2}.{1:d2}.{2}", currentTime.Day, currentTime.Month, currentTime.Year);

            datFile.WriteLine(string.Format("Created on: {0}", createDate));
        }

        //Little Crc Method to make [.DAT] File
        private  byte[] ComputeCrc(byte[] bytes, bool stripCommand)
        {
            // CRC-16 with the reflected polynomial 0xA001, starting from zero. For the single byte
            // 0x01 the register ends at 0xC0C1, which is returned low byte first as C1 C0. With
            // stripCommand the first byte and the last three are left out.
            ushort CRC = 0;
            int MIN_INDEX = stripCommand ? 1 : 0;
            int MAX_INDEX = stripCommand ? bytes.Length - 3 : bytes.Length;
            for (int i = MIN_INDEX; i < MAX_INDEX; i++)
            {
                CRC ^= bytes[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((CRC & 1) != 0)
                    {
                        CRC >>= 1;
                        CRC ^= 0xA001;
                    }
                    else
                    {
                        CRC >>= 1;
                    }
                }
            }
            byte[] result = new byte[] { (byte)(CRC & 0xFF), (byte)(CRC >> 8) };
            return result;
        }
    }
}
