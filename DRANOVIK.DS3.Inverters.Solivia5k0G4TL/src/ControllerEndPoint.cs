namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TL
{
	/// <summary>
	/// The controller end points of the inverter that take firmware (Controller.Address).
	/// </summary>
	public enum ControllerEndPoint
	{
		/// <summary>System data.</summary>
		EP_SYS = 0x00,
		/// <summary>Power MCU data.</summary>
		EP_PMCU = 0x01,
		/// <summary>File transfer between starter kit and inverter.</summary>
		EP_IMG = 0x09
	}
}
