/*
 * Grants features by profile. Profiles come from an embedded Profiles.xml. The current profile
 * comes from registration.xml in the user data folder, which ties a profile to this machine's CPU,
 * system name and motherboard identifiers. Initialize loads both before registering the service,
 * and IsProfileGranted walks from the registered profile up its parent chain. If no acceptable
 * registration file is found, a "default" registration for the current machine is written and
 * used. ValidateXmlSignature checks documents against an embedded public RSA key, and
 * ProtocolManager and UpdateManager call it as well.
 */
using System.Xml;
using System.Xml.Schema;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using DRANOVIK.DS3.Core.Common;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using DRANOVIK.DS3.Utilities.Resources;
using System.Security.Principal;
using DRANOVIK.DS3.Utilities.Xml;
namespace DRANOVIK.DS3.Management
{
    using Core;
    using Core.Security;
    using Utilities;
    using Utilities.Management;
    using Utilities.Text;

    public class SecurityManager : ISecurityManager
    {
        private const string RegistrationFileName = "registration.xml";

        /// <summary>
        /// All three caches are filled lazily and never reset within an instance, so a newly
        /// written registration file only takes effect in a new SecurityManager.
        /// </summary>
        private ProfileCollection profiles;
        private ProfileCollection grantedProfiles;
        private ProductRegistration productRegistration;

        public static void Initialize()
        {
            SecurityManager manager = new SecurityManager();
            manager.LoadProfiles();
            manager.LoadProductRegistration();

            Context.RegisterService<ISecurityManager>(
                manager);
        }

        public virtual ProfileCollection LoadProfiles()
        {
            if (profiles == null)
            {
                profiles = new ProfileCollection();
                XmlDocument xml = ResourceHelper.LoadXmlFile(
                    Assembly.GetExecutingAssembly(), "Profiles.xml");

                profiles.Deserialize(xml.LastChild);
            }

            return profiles;
        }

        public virtual Profile LoadProfileByID(string id)
        {
            // Load profiles
            return LoadProfiles().FindByID(id);
        }

        /// <summary>
        /// A null or empty ID means no restriction. Otherwise the granted set is built once: start
        /// at the registration's ProfileID and follow ParentProfileID until it is empty or names an
        /// unknown profile. Example: if "service" has parent "installer" and "installer" has no
        /// parent, a "service" registration grants both, but not any child of "service".
        /// </summary>
        public virtual bool IsProfileGranted(string profileID)
        {
            // If no profile needed - return true
            if (string.IsNullOrEmpty(profileID))
            {
                return true;
            }

            if (grantedProfiles == null)
            {
                ProfileCollection profiles = new ProfileCollection();
                string parentID = LoadProductRegistration().ProfileID;

                // Iterate profiles tree upward
                while (CommonStrings.NotEmpty(parentID))
                {
                    // Load profile
                    Profile profile = LoadProfileByID(parentID);

                    if (profile == null)
                    {
                        break;
                    }

                    // Add to granted profiles
                    profiles.Add(profile);

                    // Iterate upward
                    parentID = profile.ParentProfileID;
                }

                grantedProfiles = profiles;
            }

            return grantedProfiles.ContainsID(profileID);
        }

        #region Product

        /// <summary>
        /// If the file is missing, a default registration is written first and then read back like
        /// any other file. A file is accepted only when its profile is "default" or its signature
        /// validates, and its machine identifiers and expiry also match. Any exception leaves the
        /// cache unset. The final null check then writes and returns a fresh default registration.
        /// </summary>
        public virtual ProductRegistration LoadProductRegistration()
        {
            if (productRegistration == null)
            {
                // Load product registration data
                try
                {
                    string userDataDirectory =
                        ApplicationManagement.GetUserDataDirectory();
                    string fileName = Path.Combine(userDataDirectory,
                        RegistrationFileName);

                    if (!File.Exists(fileName))
                    {
                        productRegistration = CreateDefaultProductRegistration(true);
                    }

                    if (File.Exists(fileName))
                    {
                        XmlDocument xml = new XmlDocument();
                        xml.XmlResolver = null;
                        xml.Load(fileName);

                        ProductRegistration newRegistration =
                            new ProductRegistration();
                        newRegistration.Deserialize(xml);

                        // Validate XML signature, skip if "default"
                        if (newRegistration.ProfileID.ToLower() == "default" ||
                            ValidateXmlSignature(xml))
                        {
                            // Validate CPU id
                            string id = WmiHelper.GetFirstCPUID();
                            string system = WmiHelper.GetFirstSystemName();
                            string motherBoardSerialNumber = WmiHelper.GetFirstMotherBoardSerialNumber();
                            string motherBoardProductNumber = WmiHelper.GetFirstMotherBoardPartNumber();

                            // DateTime.MinValue marks a registration that does not expire. An
                            // expired one has its file deleted and then fails the expiry checks
                            // below, so the fallback writes a default registration.
                            if (newRegistration.Expiration != DateTime.MinValue &&
                                newRegistration.Expiration < DateTime.Now)
                            {
                                File.Delete(fileName);
                            }

                            // When this second Deserialize returns false, only the CPU ID and the
                            // expiry are compared. When it returns true, the system name and both
                            // motherboard values must match as well.
                            if (!newRegistration.Deserialize(xml))
                            {
                                if (newRegistration.CpuID == id &&
                                    (
                                        newRegistration.Expiration == DateTime.MinValue ||
                                        newRegistration.Expiration >= DateTime.Now)
                                    )
                                {
                                    productRegistration = newRegistration;
                                }
                            }
                            else if (
                                (newRegistration.CpuID == id) &&
                                (newRegistration.SystemName == system) &&
                                (newRegistration.MotherBoardSerialNumber == motherBoardSerialNumber) &&
                                (newRegistration.MotherBoardProductNumber == motherBoardProductNumber) &&
                                (newRegistration.Expiration == DateTime.MinValue ||
                                 newRegistration.Expiration >= DateTime.Now))
                            {
                                productRegistration = newRegistration;
                            }
                        }
                    }
                }
                catch 
                {
                }
            }

            if (productRegistration == null)
            {
                productRegistration = CreateDefaultProductRegistration(true);
            }

            return productRegistration;
        }

        /// <summary>
        /// Passing true for enforce overwrites any existing registration file. The parameterless
        /// overload writes only when no file exists yet.
        /// </summary>
        public virtual ProductRegistration CreateDefaultProductRegistration(
            bool enforce)
        {
            return CreateProductRegistration("default", enforce);
        }

        public virtual ProductRegistration CreateDefaultProductRegistration()
        {
            return CreateProductRegistration("default", false);
        }

        public virtual ProductRegistration CreateProductRegistration(
            string profileID, bool enforce)
        {
            ProductRegistration registration = new ProductRegistration();

            registration.CpuID = WmiHelper.GetFirstCPUID();
            registration.SystemName = WmiHelper.GetFirstSystemName();
            registration.MotherBoardSerialNumber = WmiHelper.GetFirstMotherBoardSerialNumber();
            registration.MotherBoardProductNumber = WmiHelper.GetFirstMotherBoardPartNumber();
            registration.UserName = WindowsIdentity.GetCurrent().Name;
            registration.ProfileID = profileID;
			registration.UserDataDirectory = ApplicationManagement.GetUserDataDirectory();

            Assembly assembly = Assembly.GetEntryAssembly();

            string major = ApplicationManagement.GetMajor(assembly);
            string minor = ApplicationManagement.GetMinor(assembly);
            string build = ApplicationManagement.GetBuild(assembly);
            string revision = ApplicationManagement.GetRevision(assembly);

            registration.Revision = string.Format(
                "{0}.{1}.{2}.{3}", major, minor, build, revision);

            string fileName = Path.Combine(registration.UserDataDirectory,
                RegistrationFileName);

            if (!File.Exists(fileName) || enforce)
            {
                XmlDocument xml = new XmlDocument();
                registration.Serialize(xml);
                xml.Save(fileName);
            }

            return registration;
        }

        /// <summary>
        /// Reads the key text from the embedded Public.xml on every call.
        /// </summary>
        public virtual bool ValidateXmlSignature(XmlDocument document)
        {
            string publicRSAKey = ResourceHelper.LoadTextFile(
                Assembly.GetExecutingAssembly(), "Public.xml");
            // Without the program's public key no signature is valid.
            return publicRSAKey != null && XmlSecurity.ValidateXmlSignature(document, publicRSAKey);
        }

        #endregion
    }
}
