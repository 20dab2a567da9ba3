/*
 * Gathers shared constants: two loop delays, string keys that name device parameters, and a
 * country label list that the static constructor fills once, with each label at a fixed index from
 * 0 to 23.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Constants
{
  public static class CommonSettings
  {
		public const int GuiLoopDelay = 10;
		public const int CommandLoopDelay = 1;

		/// <summary>
		/// Each key is a group prefix and a parameter name joined by an underscore, and constant
		/// names can differ from the key text, as EOE holds the PartNr key.
		/// </summary>
		public const string InverterType		  = "GlobalData_InvType";
		public const string SerialNumber		  = "GlobalData_SerNr";
		public const string EOE                   = "GlobalData_PartNr";
		public const string Name				  = "GlobalData_ExtMatGroup";
		public const string Date				  = "GlobalData_Date";
		public const string Time				  = "GlobalData_Time";
		public const string Address				  = "NetworkSetup_Address";
		public const string Backlight			  = "GlobalData_Backlight";
		public const string UpdateEepRom		  = "Setup_UpdateEEPROM";
		public const string CountryCode			  = "SetupCountry_Country";
		public const string BootloadStartEnable   = "BootLoad_StartEnable";
		public const string AcHardwareRevision    = "GlobalData_HwRevAcControl";
		public const string AcFirmwareRevision    = "GlobalData_SwRevAcControl";

		public static List<string> Countries = new List<string>();

		static CommonSettings()
		{
	      // Empty slots come first because assigning list[i] past the list's count throws
	      // ArgumentOutOfRangeException.
	      for (int i = 0; i < 24; i++)
	        Countries.Add("");

	      // Index 0 is PROD, and indexes 12 to 23 are frequency, wiring or island variants of
	      // regions listed earlier.
	      Countries[0] = "PROD";
	      Countries[1] = "US";
	      Countries[2] = "EU";
	      Countries[3] = "SP";
	      Countries[4] = "IT";
	      Countries[5] = "GR";
	      Countries[6] = "DE";
	      Countries[7] = "PT";
	      Countries[8] = "CZ";
	      Countries[9] = "TW";
	      Countries[10] = "BE";
	      Countries[11] = "FR";
	      Countries[12] = "SP 51/48 Hz";
	      Countries[13] = "IT 51/49 Hz";
	      Countries[14] = "GR Island";
	      Countries[15] = "US 208V DELTA";
	      Countries[16] = "US 208V DELTA, 120 WYE";
	      Countries[17] = "US 240V DELTA";
	      Countries[18] = "US 240V DELTA, 120 stinger";
	      Countries[19] = "US 240V DELTA, 120 split";
	      Countries[20] = "KR 50 Hz";
	      Countries[21] = "AU 60 Hz";
	      Countries[22] = "FR Island 50 Hz";
	      Countries[23] = "FR Island 60 Hz";
		}
	}
}
