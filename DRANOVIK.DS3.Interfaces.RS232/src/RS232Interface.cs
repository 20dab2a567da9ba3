/*
 * Describes the primary RS232 interface and reports the machine's serial ports as RS232Port
 * objects, sorted by name.
 */
using System.IO.Ports;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Interfaces.RS232
{
    /// <summary>
    /// Represents a RS232 interface.
    /// </summary>
    public class RS232Interface : Common.BaseInterface
    {
        public RS232Interface()
        {
            ID = "RS232";
            Name = "RS232";
            IsPrimaryInterface = true;
            AccessProfile = "default";
        }

        DRANOVIK.DS3.Core.Interfaces.PortCollection ports;

        public override PortCollection GetPorts()
        {
            if (ports == null)
            {
                ports = new DRANOVIK.DS3.Core.Interfaces.PortCollection();
            }

            // The same collection is cleared and refilled on each call, so collections returned
            // earlier change too; a name reported twice is added once.
            ports.Clear();

            foreach (string s in SerialPort.GetPortNames())
            {
                if (ports.Find(p => p.Name == s) == null)
                {
                    ports.Add(new RS232Port(this, s));
                }
            }

            ports.Sort((p1, p2) => p1.Name.CompareTo(p2.Name));

            return ports;
        }
    }
}
