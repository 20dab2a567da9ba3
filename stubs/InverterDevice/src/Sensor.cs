// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// An irradiation sensor on the serial line: an analog input module that answers the ASCII
// requests of 011 IrradiationCommand. A request is '#', the module address as two hex digits
// and, for a module of type 7017, the channel (one decimal digit), ended by CR; the answer is
// '>' and the channel's volts as "+VV.VVV", ended by CR (0 to 10 V for 0 to the sensor's
// maximum irradiance). A request for a channel the module does not have is answered with
// '?' and the address; a request to another address goes unanswered.
using System;
using System.Globalization;

namespace InverterDevice
{
	public sealed class Sensor
	{
		public const int Channels = 8;

		public Sensor(int address, double volts)
		{
			Address = address;
			Volts = volts;
		}

		public int Address { get; private set; }

		/// <summary>What every channel reads.</summary>
		public double Volts { get; private set; }

		/// <summary>The module address of a request ("#AA..." without CR), or -1 when the
		/// request names none.</summary>
		public static int AddressOf(string request)
		{
			int address;
			if (request.Length < 3 || request[0] != '#'
				|| !int.TryParse(request.Substring(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address))
				return -1;
			return address;
		}

		/// <summary>The answer to a request to this module, without CR.</summary>
		public string Handle(string request)
		{
			string channel = request.Substring(3);
			int number;
			if (channel.Length > 0 && (!int.TryParse(channel, NumberStyles.None, CultureInfo.InvariantCulture, out number) || number >= Channels))
				return string.Format(CultureInfo.InvariantCulture, "?{0:X2}", Address);
			return ">" + Volts.ToString("+00.000;-00.000", CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} (irradiation sensor, {1:0.000} V)", Address, Volts);
		}
	}
}
