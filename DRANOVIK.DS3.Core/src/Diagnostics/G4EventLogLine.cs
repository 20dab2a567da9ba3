using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	/// <summary>
	/// Holds the start entry and the end entry of one event.
	/// </summary>
	public class G4EventLogLine : G4BaseLog
	{
        public G4EventLogEntry StartEntry { get; set; }

        public G4EventLogEntry EndEntry { get; set; }
    }
}
