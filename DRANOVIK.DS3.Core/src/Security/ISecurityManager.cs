using System.Xml;

namespace DRANOVIK.DS3.Core.Security
{
    /// <summary>
    /// Loads user profiles and checks access; profiles may inherit from a parent.
    /// </summary>
    public interface ISecurityManager
    {
        ProfileCollection LoadProfiles();

        Profile LoadProfileByID(string id);

        /// <summary>
        /// Checks whether the current user has the given profile.
        /// </summary>
        bool IsProfileGranted(string profileID);

        /// <summary>
        /// Loads the product registration from the StartupSettings file.
        /// </summary>
        /// <returns>The product registration instance.</returns>
        ProductRegistration LoadProductRegistration();

        /// <summary>
        /// Creates a default product registration not registered with any serial number.
        /// </summary>
        /// <returns>A default product registration.</returns>
        ProductRegistration CreateDefaultProductRegistration();

        /// <summary>
        /// Checks the signature embedded in an XML document.
        /// </summary>
        bool ValidateXmlSignature(XmlDocument document);
    }
}
