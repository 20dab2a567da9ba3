/*
 * Builds the port list for the DNS Ethernet interface: a default gateway plus one gateway for each
 * saved inverter registration whose InterfaceID equals this interface's ID. Each such gateway is
 * named by the IpAddress stored in that registration, and registrations are reloaded from the user
 * configuration on every call.
 */
using System.Linq;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Interfaces.Ethernet
{
    public class DnsInterface : Common.BaseInterface
    {
        public DnsInterface()
        {
            ID = "DNS Ethernet";
            this.Name = "DNS Ethernet";
            IsPrimaryInterface = false;
            AccessProfile = "support";
        }

        public override PortCollection GetPorts()
        {
            //Add gateway (default)
            PortCollection ports = new PortCollection();

            ports.Add(new Gateway(this, "Gateway"));

            // Get previous dns availble inverter registrations 
            UserConfiguration uconf = Context.Get<IConfigurationManager>().LoadUserConfiguration();
            foreach (IInverterGroupRegistration group in uconf.InverterGroups)
            {
                foreach (Core.Inverters.IInverterRegistration inv in group.Childs)
                {
                    // Matching uses the ID set in the constructor, so changing that ID would leave
                    // registrations saved under the old one unmatched.
                    if (inv.InterfaceID == this.ID)
                    {
                        // get ipaddress from registration
                        string ipAddress = (inv.Configuration.Get("IpAddress", (string)null));

                        // create gateway
                        ports.Add(new Gateway(this, ipAddress));

                    }
                }

            }
            return ports;     
        }
    }
}
