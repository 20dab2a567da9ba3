/*
 * Gives typed, read-only access to localized strings used for firmware download, kept as caption
 * and message pairs in one resource set. Each string property passes its own name as the key to a
 * single shared ResourceManager, which is created on first use, along with the culture held in
 * Culture. While Culture is null, lookups follow the calling thread's UI culture, which Main sets
 * from the saved language setting before the main window runs.
 */
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows.Client.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class FirmwareDownloadForm_resources
    {

        /// <summary>
        /// Cached after the first access, so every property reuses one manager and its loaded
        /// resource sets rather than building a new one per lookup.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null unless assigned through Culture; passing null to GetString makes the manager
        /// use the current thread's UI culture instead.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FirmwareDownloadForm_resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built only when none exists yet, so after the first read this
                // getter just returns the cached instance.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resource name in this class's
                    // assembly; if no matching set exists, not even the neutral one, GetString
                    // throws MissingManifestResourceException instead of returning text.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("DRANOVIK.DS3.Windows.Client.Properties.FirmwareDownloadForm", typeof(FirmwareDownloadForm_resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // A value set here overrides the thread's UI culture for every property below, on
            // every later lookup, until it is set back to null.
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Lookup falls back from the specific culture to its parent and then to the neutral
        /// resources, so a de-DE request with only German text present still resolves; a key found
        /// in no set returns null.
        /// </summary>
        internal static string FirmwareDownload_CommunicationError_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_CommunicationError_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_CommunicationError_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_CommunicationError_Message", resourceCulture);
            }
        }

        internal static string FirmwareDownload_Confirmation_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_Confirmation_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_Confirmation_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_Confirmation_Message", resourceCulture);
            }
        }

        internal static string FirmwareDownload_CrcError_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_CrcError_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_CrcError_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_CrcError_Message", resourceCulture);
            }
        }

        internal static string FirmwareDownload_DefaultError_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_DefaultError_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_DefaultError_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_DefaultError_Message", resourceCulture);
            }
        }

        /// <summary>
        /// The key is the property name exactly as written, so renaming this property or its pair
        /// must be matched by renaming the resource entry, or the lookup returns null.
        /// </summary>
        internal static string FirmwareDownload_NoResponceError_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_NoResponceError_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_NoResponceError_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_NoResponceError_Message", resourceCulture);
            }
        }

        internal static string FirmwareDownload_NoUpdateAvailable_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_NoUpdateAvailable_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_NoUpdateAvailable_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_NoUpdateAvailable_Message", resourceCulture);
            }
        }

        /// <summary>
        /// Caption and message are separate keys, so a culture may translate one and fall back to
        /// the neutral text for the other.
        /// </summary>
        internal static string FirmwareDownload_OK_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_OK_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_OK_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_OK_Message", resourceCulture);
            }
        }

        internal static string FirmwareDownload_SigError_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_SigError_Caption", resourceCulture);
            }
        }

        internal static string FirmwareDownload_SigError_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_SigError_Message", resourceCulture);
            }
        }

        internal static string FirmwareDownload_UnknownResponceError_Caption
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_UnknownResponceError_Caption", resourceCulture);
            }
        }

        /// <summary>
        /// Like every property here, this reads the resource on each access, so a change to Culture
        /// between two reads can yield different languages.
        /// </summary>
        internal static string FirmwareDownload_UnknownResponceError_Message
        {
            get
            {
                return ResourceManager.GetString("FirmwareDownload_UnknownResponceError_Message", resourceCulture);
            }
        }
    }
}
