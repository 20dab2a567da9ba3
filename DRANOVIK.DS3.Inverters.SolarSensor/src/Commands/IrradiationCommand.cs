/*
 * Queries a solar sensor for its irradiation reading over a stream and stores it as a double.
 * WriteToStreamInternal sends an ASCII request made of '#', the two-digit hex AddressID and, for
 * the default '7017' SADType, the configured SAD byte, ended by a carriage return.
 * ReadFromStreamInternal reads the reply byte by byte up to the carriage return. It keeps sign,
 * digit and decimal-point characters, then scales the parsed number by the configured maximum
 * irradiance into Value.
 */
using DRANOVIK.DS3.Protocols.Common.Commands;
using System.Globalization;
using DRANOVIK.DS3.Core.Protocols;
using System;
using System.Text;

namespace DRANOVIK.DS3.Inverters.SolarSensor.Commands
{
    /// <summary>
    /// Command reads irradiation
    /// </summary>
    public class IrradiationCommand : SettingCommand<double>
    {
        protected override bool WriteToStreamInternal(System.IO.Stream stream)
        {
            string dirty;
            byte addressSAD = 0;

            // Any SADType other than '7017' leaves out the SAD suffix; for example AddressID 0x1A
            // with SAD 3 gives '#1A3' under 7017 but '#1A' otherwise.
            if (this.Configuration.Get<string>("SADType","7017") == "7017")
            {
                addressSAD = this.Configuration.Get<byte>("SAD", 0);

                // The string should be sent in the cleaned manner so 
                // that the connection is not contaminated with data
                dirty = string.Format("#{0:X2}{1}", AddressID, addressSAD);
            } else {
                dirty = string.Format("#{0:X2}", AddressID); 
            }

            // The first character defines the command primarly
            byte[] clean = Encoding.ASCII.GetBytes(dirty);
            stream.Write(clean, 0, dirty.Length);
            stream.Write(new byte[] { 0x0D }, 0, 1);

            return true;
        }

        protected override bool ReadFromStreamInternal(System.IO.Stream stream)
        {
            string reply = string.Empty;
            bool complete = false;
            while (!complete)
            {
                char current = (char)stream.ReadByte();
                switch (current)
                {
                    case '>':
                        continue;
                    case '!':
                        continue;
                    case '\r':
                        complete = true;
                        continue;
                    case '.':
                        reply += current;
                        continue;
                    case '+':
                        reply += current;
                        continue;
                    case '-':
                        reply += current;
                        continue;
                }
                if (current >= '0' && current <= '9')
                    reply += current;
                else
                    throw new ProtocolException("Bad frame received.");
            }

            // A reply without a decimal point is rejected, and en-US parsing keeps '.' as the
            // separator whatever the machine culture.
            if (reply.Contains("."))
            {
                double output = double.Parse(reply, new CultureInfo("en-us"));
                
                int maxIrradiance = this.Configuration.Get<int>("SMaxIrradiance", 1200);

                // With the default of 1200 this multiplies by 120, so a reply of '+0.50' yields
                // 60.
                output *= maxIrradiance/10;

                Value = output;
                return true;
            }
            throw new ProtocolException("Bad frame received.");
        }
    }
}
