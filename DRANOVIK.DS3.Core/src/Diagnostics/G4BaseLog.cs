namespace DRANOVIK.DS3.Core.Diagnostics
{
	/// <summary>
	/// The base of the lines read from the logs of G4 inverters.
	/// </summary>
	public abstract class G4BaseLog
	{
	}
}
