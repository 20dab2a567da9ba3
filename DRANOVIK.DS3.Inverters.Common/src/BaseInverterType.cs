using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Utilities.Resources;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Inverters.Common
{
    /// <summary>
    /// The base of the inverter type of each plug-in. It creates the inverters of the type and
    /// reads what the type knows about them from the definition files of each variant, named by
    /// BuildInverterFileName: the settings ("Settings"), the views ("Views"), the error
    /// descriptions ("Errors") and the log descriptions of G4 inverters ("Logs"). Each file is
    /// read once per name; the format is described in CommonSettings.xml.
    /// </summary>
    public abstract class BaseInverterType : BaseIdentifier, IInverterType
    {
        #region Fields

        public const string SettingsSuffix = "Settings";
        public const string ViewsSuffix = "Views";
        public const string ErrorsSuffix = "Errors";
        public const string LogsSuffix = "Logs";

        /// <summary>
        /// The number of MPP trackers and phases and the power of each variant; set by the
        /// plug-ins in their constructors.
        /// </summary>
        protected InverterProperties InverterPropertyStruct;

        private static ImageList icons;

        private readonly Dictionary<string, InverterSettingCollection> settings = new Dictionary<string, InverterSettingCollection>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, ViewCollection> views = new Dictionary<string, ViewCollection>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, ErrorCategoryCollection> errors = new Dictionary<string, ErrorCategoryCollection>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Dictionary<byte, ErrorDetailCollection>> errorDetails = new Dictionary<string, Dictionary<byte, ErrorDetailCollection>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, G4LogDetailCollection> logs = new Dictionary<string, G4LogDetailCollection>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructors

        /// <summary>
        /// The ID is the class name until the plug-in sets its own.
        /// </summary>
        protected BaseInverterType()
        {
            ID = GetType().Name;
            VariantNameAssignments = new Dictionary<int, string>();
            InverterPropertyStruct = new InverterProperties { Power = new List<InverterPower>() };
        }

        #endregion

        #region Properties

        public bool IsSelftestCapable { get; set; }
        public bool IsGradable { get; set; }
        public bool HasErrorLogs { get; set; }
        public bool HasGridSelection { get; set; }
        public bool HasPasswordProtection { get; set; }
        public bool HasG4Logs { get; set; }
        public string BaseInverterModel { get; set; }
        public Dictionary<int, string> VariantNameAssignments { get; set; }

        #endregion

        #region Inverters

        /// <summary>
        /// Supports nothing; each plug-in names the identifications it supports.
        /// </summary>
        public virtual SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            return SupportIndication.NotSupported;
        }

        /// <summary>
        /// Creates an inverter of this type. An identification without description gets the name of
        /// its variant, or the ID of the type.
        /// </summary>
        public virtual IInverter CreateInverterInstance(InverterIdentification identification)
        {
            IInverter inverter = CreateInverter(identification);
            inverter.Initialize(identification, this);

            if (identification != null && string.IsNullOrEmpty(identification.Description))
            {
                identification.Description = GetVariantName(identification.Variant);
            }
            return inverter;
        }

        /// <summary>
        /// Creates a registration of the inverter on its port, with a registration for each child of
        /// a group.
        /// </summary>
        public virtual IInverterRegistration CreateInverterRegistration(IInverter inverter)
        {
            InverterRegistration registration = inverter is IInverterGroup ? new InverterGroupRegistration() : new InverterRegistration();
            registration.Identification = inverter.Identification;
            registration.Inverter = inverter;
            if (inverter.Configuration != null)
            {
                registration.Configuration = inverter.Configuration;
            }
            if (inverter.Port != null)
            {
                registration.PortID = inverter.Port.ID;
                registration.InterfaceID = inverter.Port.Interface != null ? inverter.Port.Interface.ID : null;
            }
            registration.Title = GetTitle(registration);

            if (inverter is IInverterGroup)
            {
                foreach (IInverter child in ((IInverterGroup)inverter).Childs)
                {
                    ((InverterGroupRegistration)registration).Childs.Add(child.Type.CreateInverterRegistration(child));
                }
            }
            return registration;
        }

        /// <summary>
        /// "[address] name", the name being that of the variant, or the description; the ID of the
        /// type without a registration.
        /// </summary>
        public virtual string GetTitle(IInverterRegistration registration)
        {
            InverterIdentification identification = null;
            if (registration != null)
            {
                identification = registration.Identification ?? (registration.Inverter != null ? registration.Inverter.Identification : null);
            }
            if (identification == null)
            {
                return ID;
            }

            string name;
            if (VariantNameAssignments == null || !VariantNameAssignments.TryGetValue(identification.Variant, out name))
            {
                name = string.IsNullOrEmpty(identification.Description) ? ID : identification.Description;
            }
            return string.Format("[{0}] {1}", identification.Address, name);
        }

        /// <summary>
        /// Five blank images, one for each signal state.
        /// </summary>
        public virtual ImageList GetIcon(IInverterRegistration registration)
        {
            if (icons == null)
            {
                ImageList list = new ImageList { ImageSize = new Size(16, 16) };
                for (int i = 0; i < 5; i++)
                {
                    list.Images.Add(new Bitmap(16, 16));
                }
                icons = list;
            }
            return icons;
        }

        public virtual InverterInfo GetInfo()
        {
            return new InverterInfo(ID);
        }

        public virtual InverterProperties GetInverterProperties()
        {
            return InverterPropertyStruct;
        }

        /// <summary>
        /// Creates the inverter object for an identification; an Inverter, unless a plug-in creates
        /// groups.
        /// </summary>
        protected virtual IInverter CreateInverter(InverterIdentification identification)
        {
            return new Inverter();
        }

        private string GetVariantName(int variant)
        {
            string name;
            if (VariantNameAssignments != null && VariantNameAssignments.TryGetValue(variant, out name))
            {
                return name;
            }
            return ID;
        }

        #endregion

        #region Settings

        public virtual InverterSettingCollection GetSupportedSettings(IInverter inverter)
        {
            return GetSupportedSettings(inverter, false);
        }

        /// <summary>
        /// The settings of the inverter's settings file; with enforce the file is read again.
        /// </summary>
        public virtual InverterSettingCollection GetSupportedSettings(IInverter inverter, bool enforce)
        {
            string fileName = GetFileName(inverter, SettingsSuffix);
            lock (settings)
            {
                InverterSettingCollection result;
                if (enforce || !settings.TryGetValue(fileName, out result))
                {
                    result = new InverterSettingCollection();
                    foreach (XmlElement root in LoadDefinitionChain(fileName))
                    {
                        InverterSettingCollection part = new InverterSettingCollection();
                        part.DeserializeRoot(root);
                        part.Deserialize(root);
                        result.Title = part.Title;
                        Merge(result, part);
                    }
                    settings[fileName] = result;
                }
                return result;
            }
        }

        public virtual InverterSetting FindSupportedSetting(IInverter inverter, string id)
        {
            return FindSupportedSetting(inverter, id, false);
        }

        public virtual InverterSetting FindSupportedSetting(IInverter inverter, string id, bool enforce)
        {
            return GetSupportedSettings(inverter, enforce).FindByID(id);
        }

        /// <summary>
        /// Reads a set of settings from the inverter, as measurements of a recording.
        /// </summary>
        public virtual InverterSettingValueCollection CollectMeasurements(IInverter inverter, string settings)
        {
            return ReadSettings(inverter, settings);
        }

        /// <summary>
        /// Reads a set of settings from the inverter, for a snapshot.
        /// </summary>
        public virtual InverterSettingValueCollection TakeSnapshot(IInverter inverter, string settings)
        {
            return ReadSettings(inverter, settings);
        }

        /// <summary>
        /// Reads the settings of a set and returns their values. The set is a setting of usage
        /// None, such as "supportRecord", whose child settings name the members; otherwise the text
        /// is read as a list of setting IDs separated by commas or semicolons. Unknown IDs are left
        /// out.
        /// </summary>
        protected virtual InverterSettingValueCollection ReadSettings(IInverter inverter, string settings)
        {
            List<string> ids = new List<string>();
            InverterSetting set = FindSupportedSetting(inverter, settings);
            if (set != null && set.Usage == InverterSettingUsage.None)
            {
                set.ChildSettings.ForEach(child => ids.Add(child.ID));
            }
            else if (settings != null)
            {
                ids.AddRange(settings.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
            }

            List<InverterSetting> members = new List<InverterSetting>();
            foreach (string id in ids)
            {
                InverterSetting member = FindSupportedSetting(inverter, id.Trim());
                if (member != null)
                {
                    members.Add(member);
                }
            }

            inverter.LoadSettings(true, false, members.ConvertAll(member => member.ID).ToArray());

            InverterSettingValueCollection values = new InverterSettingValueCollection();
            foreach (InverterSetting member in members)
            {
                values.Add(new InverterSettingValue(member, inverter.GetSettingValueValue(member.ID)));
            }
            return values;
        }

        #endregion

        #region Views

        /// <summary>
        /// The views of the inverter's views file.
        /// </summary>
        public virtual ViewCollection GetViews(IInverter inverter)
        {
            string fileName = GetFileName(inverter, ViewsSuffix);
            lock (views)
            {
                ViewCollection result;
                if (!views.TryGetValue(fileName, out result))
                {
                    result = new ViewCollection();
                    foreach (XmlElement root in LoadDefinitionChain(fileName))
                    {
                        result.DeserializeRoot(root);
                        result.Deserialize(root);
                    }
                    views[fileName] = result;
                }
                return result;
            }
        }

        #endregion

        #region Errors and logs

        /// <summary>
        /// The error categories of the inverter's errors file.
        /// </summary>
        public virtual ErrorCategoryCollection GetErrors(IInverter inverter)
        {
            return LoadErrors(GetFileName(inverter, ErrorsSuffix));
        }

        /// <summary>
        /// The categories whose value is the category of the error log line.
        /// </summary>
        public virtual ErrorCategoryCollection FindErrorDescriptions(IInverter inverter, ErrorLogLine error)
        {
            ErrorCategoryCollection result = new ErrorCategoryCollection();
            foreach (ErrorCategory category in GetErrors(inverter))
            {
                if (category.Value == error.Category)
                {
                    result.Add(category);
                }
            }
            return result;
        }

        /// <summary>
        /// The text of the category of the error log line in the current culture; its ID, or
        /// "Error category n" for a category the errors file does not describe.
        /// </summary>
        public virtual string GetErrorCategoryDescription(IInverter inverter, ErrorLogLine error)
        {
            ErrorCategory category = GetErrors(inverter).FindByValue(error.Category);
            if (category == null)
            {
                return string.Format("Error category {0}", error.Category);
            }
            return category.Resources.GetTextByCurrentCulture(category.ID);
        }

        /// <summary>
        /// The texts of the details of the category whose bits are set in the details byte of the
        /// error log line.
        /// </summary>
        public virtual List<string> GetErrorDetailDescription(IInverter inverter, ErrorLogLine error)
        {
            string fileName = GetFileName(inverter, ErrorsSuffix);
            LoadErrors(fileName);

            List<string> result = new List<string>();
            ErrorDetailCollection details;
            lock (errors)
            {
                if (!errorDetails[fileName].TryGetValue(error.Category, out details))
                {
                    return result;
                }
            }
            foreach (ErrorDetail detail in details)
            {
                if (detail.Value != 0 && detail.IsValueBitSet(error.Details))
                {
                    result.Add(detail.Resources.GetTextByCurrentCulture(detail.ID));
                }
            }
            return result;
        }

        /// <summary>
        /// The log details of the inverter's logs file.
        /// </summary>
        public virtual G4LogDetailCollection GetLogs(IInverter inverter)
        {
            string fileName = GetFileName(inverter, LogsSuffix);
            lock (logs)
            {
                G4LogDetailCollection result;
                if (!logs.TryGetValue(fileName, out result))
                {
                    result = new G4LogDetailCollection();
                    foreach (XmlElement root in LoadDefinitionChain(fileName))
                    {
                        G4LogDetailCollection part = new G4LogDetailCollection();
                        part.DeserializeRoot(root);
                        part.Deserialize(root);
                        result.Title = part.Title;
                        Merge(result, part);
                    }
                    logs[fileName] = result;
                }
                return result;
            }
        }

        private ErrorCategoryCollection LoadErrors(string fileName)
        {
            lock (errors)
            {
                ErrorCategoryCollection result;
                if (!errors.TryGetValue(fileName, out result))
                {
                    result = new ErrorCategoryCollection();
                    Dictionary<byte, ErrorDetailCollection> details = new Dictionary<byte, ErrorDetailCollection>();
                    foreach (XmlElement root in LoadDefinitionChain(fileName))
                    {
                        ErrorCategoryCollection part = new ErrorCategoryCollection();
                        part.DeserializeRoot(root);
                        part.Deserialize(root);
                        result.Title = part.Title;
                        Merge(result, part);

                        foreach (XmlNode node in root.ChildNodes)
                        {
                            if (node.NodeType == XmlNodeType.Element)
                            {
                                ErrorDetailCollection categoryDetails = new ErrorDetailCollection();
                                categoryDetails.Deserialize(node.SelectSingleNode("details"));
                                details[XmlAttributeHelper.GetByte(node, "value")] = categoryDetails;
                            }
                        }
                    }
                    errors[fileName] = result;
                    errorDetails[fileName] = details;
                }
                return result;
            }
        }

        #endregion

        #region Definition files

        /// <summary>
        /// Names the definition file of an inverter for a suffix; "Settings" gives "Settings.xml".
        /// The plug-ins choose by variant and firmware revision.
        /// </summary>
        protected virtual string BuildInverterFileName(IInverter inverter, string suffix)
        {
            return string.Format("{0}.xml", suffix);
        }

        /// <summary>
        /// Without an inverter, e.g. for a batch file, the file the base names is taken.
        /// </summary>
        private string GetFileName(IInverter inverter, string suffix)
        {
            return inverter != null && inverter.Identification != null ? BuildInverterFileName(inverter, suffix) : string.Format("{0}.xml", suffix);
        }

        /// <summary>
        /// Loads a definition file and the files its "parent" attributes name, and returns their
        /// root elements, the last parent first. Each file is looked for in the plug-in's assembly,
        /// then in this one, then in DRANOVIK.DS3.Protocols.Common. A missing file ends the chain.
        /// </summary>
        protected virtual List<XmlElement> LoadDefinitionChain(string fileName)
        {
            List<XmlElement> chain = new List<XmlElement>();
            HashSet<string> loaded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            while (!string.IsNullOrEmpty(fileName) && loaded.Add(fileName))
            {
                XmlDocument document = ResourceHelper.LoadXmlFile(GetType().Assembly, fileName, true)
                    ?? ResourceHelper.LoadXmlFile(typeof(BaseInverterType).Assembly, fileName, true)
                    ?? ResourceHelper.LoadXmlFile(typeof(GenericProtocol).Assembly, fileName, true);
                if (document == null)
                {
                    break;
                }
                chain.Insert(0, document.DocumentElement);
                fileName = XmlAttributeHelper.GetString(document.DocumentElement, "parent");
            }
            return chain;
        }

        /// <summary>
        /// Adds the items of a later file; an item replaces the earlier one of the same ID, if it has
        /// one.
        /// </summary>
        private static void Merge<T>(BaseIdentifierCollection<T> target, BaseIdentifierCollection<T> items) where T : IIdentifier
        {
            foreach (T item in items)
            {
                if (item.ID != null)
                {
                    target.RemoveByID(item.ID);
                }
                target.Add(item);
            }
        }

        #endregion
    }
}
