// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// The three ways to the bus: a serial line (one end of a socat pseudo-terminal pair), the TCP
// side of an Ethernet gateway (port 5550) and the gateway's UDP locator (port 54321), each as
// the program's 004/005 interfaces talk to them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace InverterDevice
{
	/// <summary>
	/// The bus behind a serial line: reads requests from the stand-in's end of the
	/// pseudo-terminal pair and writes the replies back; the irradiation sensors' ASCII requests
	/// share the line. A frame that stalls for longer than
	/// <see cref="FrameGap" /> is dropped, as a device drops a broken frame.
	/// </summary>
	public sealed class SerialServer
	{
		private static readonly TimeSpan FrameGap = TimeSpan.FromMilliseconds(200);
		private readonly Bus bus;
		private readonly string path;

		public SerialServer(Bus bus, string path)
		{
			this.bus = bus;
			this.path = path;
		}

		public void Start()
		{
			// The pseudo-terminal is opened as a plain file: socat made it raw, without echo.
			var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
			var thread = new Thread(() => Run(stream)) { IsBackground = true, Name = "serial " + path };
			thread.Start();
		}

		private void Run(FileStream stream)
		{
			var reader = new FrameReader(Frame.ENQ);
			byte[] buffer = new byte[512];
			DateTime last = DateTime.MinValue;
			string line = null;
			try {
				while (true) {
					int count = stream.Read(buffer, 0, buffer.Length);
					if (count <= 0) {
						Thread.Sleep(10);
						continue;
					}
					DateTime now = DateTime.UtcNow;
					if (now - last > FrameGap) {
						reader.Reset();
						line = null;
					}
					last = now;
					for (int i = 0; i < count; i++) {
						// An ASCII request of an irradiation sensor: '#' outside a frame, up to CR
						// (STX, which no such request holds, starts a frame instead).
						if (buffer[i] == Frame.STX)
							line = null;
						if (line != null || (!reader.InFrame && buffer[i] == '#')) {
							if (buffer[i] != '\r') {
								line = (line ?? "") + (char)buffer[i];
								continue;
							}
							string answer = bus.Handle(line, "serial");
							line = null;
							if (answer != null) {
								byte[] text = System.Text.Encoding.ASCII.GetBytes(answer + "\r");
								stream.Write(text, 0, text.Length);
								stream.Flush();
							}
							continue;
						}
						Frame request = reader.Feed(buffer[i]);
						if (request == null)
							continue;
						Frame reply = bus.Handle(request, "serial");
						if (reply != null) {
							byte[] bytes = reply.ToBytes();
							stream.Write(bytes, 0, bytes.Length);
							stream.Flush();
						}
					}
				}
			} catch (Exception exception) {
				Bus.Log("serial {0}: {1}; the stand-in stops.", path, exception.Message);
				Environment.Exit(3);
			}
		}
	}

	/// <summary>
	/// The TCP side of an Ethernet gateway (004 EthernetConnection): a request is an 8-byte
	/// header (0x33, 1 when the frame has 9 bytes or more, frame length low/high, baud rate code
	/// low/high, bus time-out in ms low/high) followed by the frame; the answer is the header
	/// 0xB3, 0, length low/high, 0, 0, 0, 0 followed by the device's reply, all in one write. When
	/// no device answers within the bus time-out, the gateway answers with length 0.
	/// </summary>
	public sealed class GatewayServer
	{
		private const byte RequestMode = 0x33;
		private const byte ReplyMode = 0xB3;
		private readonly Bus bus;
		private readonly IPEndPoint endPoint;

		public GatewayServer(Bus bus, IPEndPoint endPoint)
		{
			this.bus = bus;
			this.endPoint = endPoint;
		}

		public void Start()
		{
			var listener = new TcpListener(endPoint);
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			var thread = new Thread(() => {
				while (true) {
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Serve(client)) { IsBackground = true, Name = "gateway client" }.Start();
				}
			}) { IsBackground = true, Name = "gateway " + endPoint };
			thread.Start();
		}

		private void Serve(TcpClient client)
		{
			using (client) {
				try {
					client.NoDelay = true;
					NetworkStream stream = client.GetStream();
					byte[] header = new byte[8];
					while (ReadAll(stream, header)) {
						if (header[0] != RequestMode)
							return;
						int length = header[2] | (header[3] << 8);
						int busTimeout = header[6] | (header[7] << 8);
						byte[] payload = new byte[length];
						if (!ReadAll(stream, payload))
							return;

						var reader = new FrameReader(Frame.ENQ);
						Frame request = null;
						foreach (byte b in payload)
							request = reader.Feed(b) ?? request;
						Frame reply = request != null ? bus.Handle(request, "gateway " + endPoint.Port) : null;
						if (reply == null && request != null && request.Address != Frame.BroadcastAddress) {
							// Nobody on the bus answers: the gateway waits for its time-out.
							Thread.Sleep(Math.Min(busTimeout, 5000));
						}
						byte[] frame = reply != null ? reply.ToBytes() : new byte[0];
						byte[] answer = new byte[8 + frame.Length];
						answer[0] = ReplyMode;
						answer[2] = (byte)frame.Length;
						answer[3] = (byte)(frame.Length >> 8);
						Buffer.BlockCopy(frame, 0, answer, 8, frame.Length);
						stream.Write(answer, 0, answer.Length);
					}
				} catch (IOException) {
				} catch (SocketException) {
				}
			}
		}

		private static bool ReadAll(Stream stream, byte[] buffer)
		{
			int done = 0;
			while (done < buffer.Length) {
				int count = stream.Read(buffer, done, buffer.Length - done);
				if (count <= 0)
					return false;
				done += count;
			}
			return true;
		}
	}

	/// <summary>
	/// The UDP locator of an Ethernet gateway (004 EthernetInterface): a locator datagram
	/// FF 04 02 FB on port 54321 is answered once, to its sender, with an 84-byte frame that
	/// holds the gateway's IPv4 address at bytes 5 to 8 and its MAC address at bytes 9 to 14;
	/// the last byte is the negated 8-bit sum of the 83 before it. The other bytes are 0.
	/// </summary>
	public sealed class LocatorServer
	{
		public const int Port = 54321;
		private static readonly byte[] LocatorTag = { 0xFF, 0x04, 0x02, 0xFB };
		private readonly IPAddress address;
		private readonly IPAddress reported;
		private readonly byte[] mac;

		/// <param name="address">The address to listen on.</param>
		/// <param name="reported">The gateway address the answer names (its TCP side).</param>
		/// <param name="mac">The MAC address the answer names; null takes the one of the
		/// interface that holds the listening address.</param>
		public LocatorServer(IPAddress address, IPAddress reported, byte[] mac)
		{
			this.address = address;
			this.reported = reported;
			this.mac = mac ?? FindMac(address);
		}

		public void Start()
		{
			var udp = new UdpClient(new IPEndPoint(address, Port));
			var thread = new Thread(() => {
				while (true) {
					IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
					byte[] datagram = udp.Receive(ref sender);
					if (!datagram.SequenceEqual(LocatorTag))
						continue;
					byte[] answer = Answer();
					udp.Send(answer, answer.Length, sender);
					Bus.Log("locator: answered {0} with {1}", sender, reported);
				}
			}) { IsBackground = true, Name = "locator " + address };
			thread.Start();
		}

		public byte[] Answer()
		{
			byte[] frame = new byte[84];
			Buffer.BlockCopy(reported.GetAddressBytes(), 0, frame, 5, 4);
			Buffer.BlockCopy(mac, 0, frame, 9, 6);
			byte sum = 0;
			for (int i = 0; i < 83; i++)
				sum += frame[i];
			frame[83] = (byte)(-sum);
			return frame;
		}

		private static byte[] FindMac(IPAddress address)
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()) {
				bool holds = nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.Equals(address));
				byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
				if (holds && bytes.Length == 6)
					return bytes;
			}
			return new byte[6];
		}
	}
}
