using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DRANOVIK.DS3.Windows.Client.Properties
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
                    ResourceManager manager = new ResourceManager("DRANOVIK.DS3.Windows.Client.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string MB_NoSnapshotBody
        {
            get { return ResourceManager.GetString("MB_NoSnapshotBody", resourceCulture); }
        }

        internal static string MB_NoSnapshotHeader
        {
            get { return ResourceManager.GetString("MB_NoSnapshotHeader", resourceCulture); }
        }

        internal static string Main_CancelConfiguration_Caption
        {
            get { return ResourceManager.GetString("Main_CancelConfiguration_Caption", resourceCulture); }
        }

        internal static string Main_CancelConfiguration_Message
        {
            get { return ResourceManager.GetString("Main_CancelConfiguration_Message", resourceCulture); }
        }

        internal static string Main_InverterError_Caption
        {
            get { return ResourceManager.GetString("Main_InverterError_Caption", resourceCulture); }
        }

        internal static string Main_InverterError_Message
        {
            get { return ResourceManager.GetString("Main_InverterError_Message", resourceCulture); }
        }

        internal static string Main_MB_BackToProduction_Header
        {
            get { return ResourceManager.GetString("Main_MB_BackToProduction_Header", resourceCulture); }
        }

        internal static string Main_MB_BackToProduction_Message1
        {
            get { return ResourceManager.GetString("Main_MB_BackToProduction_Message1", resourceCulture); }
        }

        internal static string Main_MB_BackToProduction_Message2
        {
            get { return ResourceManager.GetString("Main_MB_BackToProduction_Message2", resourceCulture); }
        }

        internal static string Main_MB_BackToProduction_Message3
        {
            get { return ResourceManager.GetString("Main_MB_BackToProduction_Message3", resourceCulture); }
        }

        internal static string Main_MB_ComPortMissing_Header
        {
            get { return ResourceManager.GetString("Main_MB_ComPortMissing_Header", resourceCulture); }
        }

        internal static string Main_MB_ComPortMissing_Message
        {
            get { return ResourceManager.GetString("Main_MB_ComPortMissing_Message", resourceCulture); }
        }

        internal static string Main_MB_Dowangrade_Message
        {
            get { return ResourceManager.GetString("Main_MB_Dowangrade_Message", resourceCulture); }
        }

        internal static string Main_MB_Downgrade_Header
        {
            get { return ResourceManager.GetString("Main_MB_Downgrade_Header", resourceCulture); }
        }

        internal static string Main_MB_MissingIrradiationSensor_Header
        {
            get { return ResourceManager.GetString("Main_MB_MissingIrradiationSensor_Header", resourceCulture); }
        }

        internal static string Main_MB_MissingIrradiationSensor_Message
        {
            get { return ResourceManager.GetString("Main_MB_MissingIrradiationSensor_Message", resourceCulture); }
        }

        internal static string Main_MB_SetCultureMessage
        {
            get { return ResourceManager.GetString("Main_MB_SetCultureMessage", resourceCulture); }
        }

        internal static string Main_MB_WaitForInverterResponse_Message
        {
            get { return ResourceManager.GetString("Main_MB_WaitForInverterResponse_Message", resourceCulture); }
        }

        internal static string Main_Selection_Selection
        {
            get { return ResourceManager.GetString("Main_Selection_Selection", resourceCulture); }
        }

        internal static string Main_StartRecording
        {
            get { return ResourceManager.GetString("Main_StartRecording", resourceCulture); }
        }

        internal static string Main_StopRecording
        {
            get { return ResourceManager.GetString("Main_StopRecording", resourceCulture); }
        }

        internal static string Main_StoreToEeprom_Caption
        {
            get { return ResourceManager.GetString("Main_StoreToEeprom_Caption", resourceCulture); }
        }

        internal static string Main_StoreToEeprom_Question
        {
            get { return ResourceManager.GetString("Main_StoreToEeprom_Question", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BinToDat
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("BinToDat", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap box_software
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("box_software", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap brush4
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("brush4", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap camera2
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("camera2", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap certificate_edit
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("certificate_edit", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap clock_refresh
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clock_refresh", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap clock_refresh_on
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clock_refresh_on", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap console_network
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("console_network", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap date_time
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("date_time", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap delete2
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete2", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap disk_blue_window
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("disk_blue_window", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap disks
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("disks", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap earth_view
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("earth_view", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap flag_germany
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_germany", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap flag_great_britain
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_great_britain", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder1
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder1", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder_add1
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_add1", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder_edit
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_edit", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap gears_preferences
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gears_preferences", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap gears_preferences_small
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gears_preferences_small", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap gears_run
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gears_run", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap inbox_into
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("inbox_into", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap information
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("information", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap load_settings
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("load_settings", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap log24
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("log24", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap media_eject
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("media_eject", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap media_stop_red
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("media_stop_red", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap preferences1
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("preferences1", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap press
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("press", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap refresh
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("refresh", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap save_to_eeprom
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save_to_eeprom", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap server_preferences1
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("server_preferences1", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap server_to_client
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("server_to_client", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap server_view
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("server_view", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap undo
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("undo", resourceCulture))); }
        }
    }
}
