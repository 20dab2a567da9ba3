/*
 * Serial port type whose constructors only forward to Common.BasePort and whose connection comes
 * from RS232.GetConnection, given the port itself.
 */
namespace DRANOVIK.DS3.Interfaces.RS232
{
    public class RS232Port : Common.BasePort
    {

        public RS232Port(Core.Interfaces.IInterface inverterInterface, string name)
            : base(inverterInterface, name)
        {
        }

        public RS232Port()
            : base()
        {
        }
        /// <summary>
        /// Get the connection/communication port.
        /// </summary>
        /// <returns>Connection to communicate with</returns>
        public override Core.Interfaces.IConnection GetConnection()
        {
            // No connection is cached here; each call asks RS232.GetConnection again.
            return RS232.GetConnection(this);
        }

    }
}
