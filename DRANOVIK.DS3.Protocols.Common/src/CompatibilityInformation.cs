namespace DRANOVIK.DS3.Protocols.Common {
	using System;

	/// <summary>
	/// The compatibility data a controller reports when a download starts, and that a firmware
	/// image carries in its revision bytes: byte 0 is the inverter variant, byte 1 the address of
	/// the controller the firmware is made for, bytes 2 and 3 the compatibility key, high byte
	/// first. Further bytes (the firmware revision) are not compared.
	/// </summary>
	public class CompatibilityInformation {

		/// <summary>Reads the fields from the first four bytes.</summary>
		/// <param name="bytes">At least four bytes, e.g. the nine bytes a controller answers.</param>
		public CompatibilityInformation(byte[] bytes) {
			if(bytes == null || bytes.Length < 4) {
				throw new ArgumentException("Compatibility information needs at least 4 bytes.", "bytes");
			}
			this.Variant = bytes[0];
			this.ControlAddress = bytes[1];
			this.CompatibilityKey = (bytes[2] << 8) | bytes[3];
		}

		public int Variant { get; protected set; }
		public int ControlAddress { get; protected set; }
		public int CompatibilityKey { get; protected set; }
	}
}
