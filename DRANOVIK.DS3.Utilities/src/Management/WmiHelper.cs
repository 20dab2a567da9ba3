using System;
using System.Management;

namespace DRANOVIK.DS3.Utilities.Management
{
	/// <summary>
	/// Liest Merkmale der Maschine über WMI. Wo WMI fehlt (z.B. unter Mono), liefert jede
	/// Abfrage eine leere Zeichenkette.
	/// </summary>
	public static class WmiHelper
	{
		public static string GetFirstCPUID()
		{
			return GetFirstValue("Win32_Processor", "ProcessorId");
		}

		public static string GetFirstSystemName()
		{
			return GetFirstValue("Win32_Processor", "SystemName");
		}

		public static string GetFirstMotherBoardSerialNumber()
		{
			return GetFirstValue("Win32_BaseBoard", "SerialNumber");
		}

		public static string GetFirstMotherBoardPartNumber()
		{
			return GetFirstValue("Win32_BaseBoard", "Product");
		}

		/// <summary>
		/// Liefert den Wert der Eigenschaft der ersten Instanz der WMI-Klasse.
		/// </summary>
		private static string GetFirstValue(string wmiClass, string property)
		{
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
				{
					foreach (ManagementBaseObject item in searcher.Get())
					{
						object value = item[property];
						return value == null ? String.Empty : value.ToString().Trim();
					}
				}
			}
			catch (Exception)
			{
			}
			return String.Empty;
		}
	}
}
