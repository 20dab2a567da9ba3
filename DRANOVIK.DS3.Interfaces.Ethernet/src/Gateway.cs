/*
 * Keeps an IP address in step with the port's identifier and hands out connections built on this
 * port.
 */
using System;
using System.Net;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Interfaces.Common;

namespace DRANOVIK.DS3.Interfaces.Ethernet
{
    public class Gateway : BasePort
    {
        public IPAddress IpAddress;
        public String MacAddress;

        public Gateway(IInterface inverterInterface, String name) : base(inverterInterface, name) { }

        public override string ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                try
                {
                    // A value that does not parse, such as "COM3", throws and is caught, so
                    // IpAddress keeps its previous value, or null if never set.
                    IpAddress = IPAddress.Parse(value);
                }
                catch
                {
                }
            }
        }

        public override IConnection GetConnection()
        {
            // Each call creates a new connection.
            return new EthernetConnection(this);
        }
    }
}
