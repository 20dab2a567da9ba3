namespace DRANOVIK.DS3.Protocols.Common.Firmware {
	using System.Collections.Generic;

	/// <summary>The blocks of a <see cref="FirmwareImage" /> in the order they are sent.</summary>
	public class FirmwareBlockCollection : List<FirmwareImageBlock> {
	}
}
