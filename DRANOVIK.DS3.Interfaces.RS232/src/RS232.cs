namespace DRANOVIK.DS3.Interfaces.RS232
{
    /// <summary>
    /// Handles RS232 connections.
    /// </summary>
    internal static class RS232
    {
        /// <summary>
        /// Shared by everyone in the process, so each port name maps to one connection and its
        /// usage count.
        /// </summary>
        static RS232ConnectionCollection connections = new RS232ConnectionCollection();

        /// <summary>
        /// Gets a connection for the specified channel.
        /// </summary>
        /// <param name="channel">RS232 coms port.</param>
        /// <returns></returns>
        public static RS232Connection GetConnection(RS232Port channel)
        {
            // Matched by name, ignoring case.
            RS232Connection c = connections.FindByName(channel.Name);
            if (c == null)
            {
                c = new RS232Connection(channel);
                connections.Add(c);
            }
            return c;
        }
    }
}
