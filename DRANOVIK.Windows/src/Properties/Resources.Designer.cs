using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DRANOVIK.Windows.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("DRANOVIK.Windows.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string SetupCountryEditor_GoToInstallationMode
        {
            get { return ResourceManager.GetString("SetupCountryEditor_GoToInstallationMode", resourceCulture); }
        }

        internal static string SetupCountryEditor_InstallationMode
        {
            get { return ResourceManager.GetString("SetupCountryEditor_InstallationMode", resourceCulture); }
        }

        internal static string SetupCountryEditor_NoStartUpInInstallationMode
        {
            get { return ResourceManager.GetString("SetupCountryEditor_NoStartUpInInstallationMode", resourceCulture); }
        }

        internal static string SetupCountryEditor_NormalMode
        {
            get { return ResourceManager.GetString("SetupCountryEditor_NormalMode", resourceCulture); }
        }

        internal static string SetupCountryEditor_ProductionMode
        {
            get { return ResourceManager.GetString("SetupCountryEditor_ProductionMode", resourceCulture); }
        }

        internal static string SetupCountryEditor_RequestAPin
        {
            get { return ResourceManager.GetString("SetupCountryEditor_RequestAPin", resourceCulture); }
        }

        internal static string SetupCountryEditor_WrongPIN
        {
            get { return ResourceManager.GetString("SetupCountryEditor_WrongPIN", resourceCulture); }
        }

        internal static string SetupCountryEditorl_EnterPin
        {
            get { return ResourceManager.GetString("SetupCountryEditorl_EnterPin", resourceCulture); }
        }
    }
}
