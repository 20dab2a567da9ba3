using DRANOVIK.DS3.Core.Updates;

namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// Describe the signuture of the interface service.
    /// </summary>
    public interface IInterfaceManager
    {
        #region Public Methods

        /// <summary>
        /// Loads the interfaces defined in the InterfaceSetting.xml.
        /// </summary>
        /// <returns>A collection of interfaces.</returns>
        InterfaceCollection LoadInterfaces();

        /// <summary>
        /// Finds a port instance that is bound to a specified interface instance.
        /// </summary>
        /// <param name="interfaceID">The interface identification.</param>
        /// <param name="portID">The port identification.</param>
        /// <returns>The port instance or null when not found.</returns>
        IPort FindPort(string interfaceID, string portID);

        #endregion
    }
}
