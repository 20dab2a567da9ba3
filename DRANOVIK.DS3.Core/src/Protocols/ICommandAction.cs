using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes an action defined in the inverter profile file that will modify a value
    /// just before it is fed to the communication device or converted from the communication device response.
    /// </summary>
    public interface ICommandAction : IIdentifier, IXmlDeserializable
    {
        /// <summary>
        /// Modifies the value based on the assigned mathematical operation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="direction">The direction of the conversion.</param>
        /// <returns>The converted value.</returns>
        object Perform(object value, CommandActionDirection direction);
    }
}
