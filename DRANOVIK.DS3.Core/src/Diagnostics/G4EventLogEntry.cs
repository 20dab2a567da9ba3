namespace DRANOVIK.DS3.Core.Diagnostics
{
	/// <summary>
	/// One entry of the event log of a G4 inverter; a G4EventLogLine holds the entry that starts
	/// an event and the one that ends it.
	/// </summary>
	public class G4EventLogEntry
	{
	}
}
