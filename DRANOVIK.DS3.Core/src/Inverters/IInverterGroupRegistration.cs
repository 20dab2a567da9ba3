using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Desribes the basic signature of an inverter group instance. Although inverters may be totally different
    /// from each other, this class provides the mechanism to serve them all implementing the same
    /// signature.
    /// <list type="number">Derive the inverter class from 'Inverter', which implements the
    /// base class for an inverter instance.</list>
    /// </summary>
    public interface IInverterGroupRegistration : IInverterRegistration, IXmlSerializable, IXmlDeserializable
    {
        /// <summary>
        /// The registrations of the inverters in the group.
        /// </summary>
        InverterRegistrationCollection Childs { get; set; }

        /// <summary>
        /// Removes a single child registration.
        /// </summary>
        void Remove(IInverterRegistration registration);

        /// <summary>
        /// Removes all the registration instances including the child registrations.
        /// </summary>
        void RemoveAll();
    } 
}
