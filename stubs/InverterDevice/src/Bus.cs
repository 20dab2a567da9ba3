// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// The RS485 bus: every device sees every request; the one with the request's address answers,
// none answers a broadcast (address 0xFF), which all of them carry out.
using System;
using System.Collections.Generic;

namespace InverterDevice
{
	public sealed class Bus
	{
		private readonly Dictionary<int, Device> devices = new Dictionary<int, Device>();
		private readonly Dictionary<int, Sensor> sensors = new Dictionary<int, Sensor>();
		private readonly object gate = new object();

		public bool Verbose { get; set; }

		public IEnumerable<Device> Devices { get { return devices.Values; } }
		public IEnumerable<Sensor> Sensors { get { return sensors.Values; } }

		public void Add(Sensor sensor)
		{
			if (sensor.Address < 0 || sensor.Address > 0xFF || sensors.ContainsKey(sensor.Address))
				throw new ArgumentException(string.Format("Address {0} is no free sensor address (0 to 255).", sensor.Address));
			sensors.Add(sensor.Address, sensor);
		}

		/// <summary>Carries an ASCII request (without CR) to the irradiation sensors; returns the
		/// answer without CR, or null when none answers.</summary>
		public string Handle(string request, string via)
		{
			Sensor sensor;
			string reply = null;
			lock (gate) {
				if (sensors.TryGetValue(Sensor.AddressOf(request), out sensor))
					reply = sensor.Handle(request);
			}
			if (Verbose)
				Log("{0}: {1} -> {2}", via, request, reply ?? "(no answer)");
			return reply;
		}

		public void Add(Device device)
		{
			if (device.Address < 0 || device.Address >= Frame.BroadcastAddress)
				throw new ArgumentException(string.Format("Address {0} is not a device address (0 to 254).", device.Address));
			if (devices.ContainsKey(device.Address))
				throw new ArgumentException(string.Format("Two devices at address {0}.", device.Address));
			devices.Add(device.Address, device);
		}

		/// <summary>Carries a request over the bus; returns the reply, or null when no device
		/// answers.</summary>
		public Frame Handle(Frame request, string via)
		{
			Frame reply = null;
			lock (gate) {
				if (request.Address == Frame.BroadcastAddress) {
					foreach (Device device in devices.Values)
						device.Handle(request);
				} else {
					Device device;
					if (devices.TryGetValue(request.Address, out device))
						reply = device.Handle(request);
				}
			}
			if (Verbose)
				Log("{0}: {1} -> {2}", via, request, reply != null ? reply.ToString() : "(no answer)");
			return reply;
		}

		public static void Log(string format, params object[] args)
		{
			Console.WriteLine("[{0:HH:mm:ss.fff}] {1}", DateTime.Now, string.Format(format, args));
		}
	}
}
