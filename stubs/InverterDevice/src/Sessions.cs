// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// The device's self test and its two firmware download sessions, each a small state machine
// driven by the frames of 019 (InverterSelfTester, AcFirmwareUpdateCommand,
// MultiControllerFirmwareDownloader).
using System;
using System.Collections.Generic;

namespace InverterDevice
{
	/// <summary>
	/// The grid protection self test: it raises the voltage to the over-voltage limit, lowers it
	/// to the under-voltage limit, then does the same with the frequency, one step after the
	/// other, and reports each limit and the time the protection took to trip. The 45 data bytes
	/// are laid out as 021 SelfTestDataEditor and 023 SelfTestControl read them; status DISP 6
	/// means the test has ended well.
	/// </summary>
	public sealed class SelfTest
	{
		// The simulated grid and protection limits: voltage in 0.1 V, frequency in 0.01 Hz,
		// times in ms.
		private const int NominalVoltage = 2300, OverVoltage = 2645, UnderVoltage = 1840;
		private const int NominalFrequency = 5000, HighFrequency = 5020, LowFrequency = 4980;
		private const int MaxTimeVoltage = 200, MaxTimeFrequency = 100;
		private static readonly TimeSpan StepTime = TimeSpan.FromSeconds(1);

		private DateTime started;

		public bool IsStarted { get; private set; }

		public void Start(DateTime now)
		{
			started = now;
			IsStarted = true;
		}

		public void Stop()
		{
			IsStarted = false;
		}

		public byte[] Data(DateTime now)
		{
			byte[] data = new byte[45];
			// Steps: 0 not started, 1 over-voltage, 2 under-voltage, 3 high frequency,
			// 4 low frequency, 5 evaluating, 6 done.
			int step = 0;
			double fraction = 0;
			if (IsStarted) {
				double steps = (now - started).TotalMilliseconds / StepTime.TotalMilliseconds;
				step = Math.Min(6, 1 + (int)steps);
				fraction = step >= 5 ? 1 : steps - Math.Floor(steps);
			}

			int voltage = NominalVoltage, frequency = NominalFrequency;
			if (step == 1) voltage = Ramp(NominalVoltage, OverVoltage, fraction);
			if (step == 2) voltage = Ramp(NominalVoltage, UnderVoltage, fraction);
			if (step == 3) frequency = Ramp(NominalFrequency, HighFrequency, fraction);
			if (step == 4) frequency = Ramp(NominalFrequency, LowFrequency, fraction);

			Put16(data, 0, voltage);
			Put16(data, 2, frequency);
			data[4] = (byte)(IsStarted ? 1 : 0);                 // status ACC
			data[5] = (byte)step;                                // status DISP
			data[6] = (byte)(step == 6 ? 1 : 0);                 // result ACC test
			data[7] = (byte)(step == 6 ? 1 : 0);                 // result DISP test
			Limit(data, 8, step, 1, fraction, NominalVoltage, OverVoltage, MaxTimeVoltage);
			Limit(data, 16, step, 2, fraction, NominalVoltage, UnderVoltage, MaxTimeVoltage);
			Limit(data, 24, step, 3, fraction, NominalFrequency, HighFrequency, MaxTimeFrequency);
			Limit(data, 32, step, 4, fraction, NominalFrequency, LowFrequency, MaxTimeFrequency);
			data[40] = (byte)(IsStarted ? 1 : 0);                // test enable
			data[41] = (byte)(IsStarted && step < 6 ? 0 : 1);    // power enable
			Put16(data, 42, IsStarted && step < 6 ? 0 : 5000);  // DC power setting, W
			data[44] = (byte)(IsStarted && step < 6 ? 0 : 1);    // AC relay status
			return data;
		}

		/// <summary>Actual, target, result (2 bytes each), max time, result time.</summary>
		private static void Limit(byte[] data, int offset, int step, int ownStep, double fraction, int nominal, int target, int maxTime)
		{
			int actual = step == ownStep ? Ramp(nominal, target, fraction) : step > ownStep ? target : nominal;
			Put16(data, offset, actual);
			Put16(data, offset + 2, target);
			Put16(data, offset + 4, step > ownStep ? target : 0);
			data[offset + 6] = (byte)maxTime;
			// The protection trips in a little more than half the allowed time.
			data[offset + 7] = (byte)(step > ownStep ? maxTime / 2 + 7 : 0);
		}

		private static int Ramp(int from, int to, double fraction)
		{
			return from + (int)Math.Round((to - from) * fraction);
		}

		private static void Put16(byte[] data, int offset, int value)
		{
			data[offset] = (byte)(value >> 8);
			data[offset + 1] = (byte)value;
		}
	}

	/// <summary>
	/// The download of an encrypted firmware file to the AC controller: 0x80 with the file
	/// length (4 bytes, high byte first), 0x81 per block (block number, 2 bytes, high byte first,
	/// then up to 128 bytes), 0x82 at the end. Each frame is answered with one byte,
	/// 0 = OK, 1 = CRC error, 2 = signature error. The controller cannot check the file's own
	/// CRC and signature here; it checks that the blocks come in order and fill the announced
	/// length, and answers 1 when they do not.
	/// </summary>
	public sealed class AcFirmwareSession
	{
		private const byte Ok = 0, CrcError = 1;
		private int length = -1;
		private int nextBlock;
		private int received;

		/// <summary>The length of the last file received completely.</summary>
		public int LastFileLength { get; private set; }

		public byte Handle(int subCommand, byte[] data)
		{
			switch (subCommand) {
				case 0x80:
					if (data.Length != 4)
						return CrcError;
					length = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
					nextBlock = 0;
					received = 0;
					return Ok;
				case 0x81: {
					if (length < 0 || data.Length < 2 || data.Length > 130)
						return CrcError;
					int block = (data[0] << 8) | data[1];
					if (block == nextBlock - 1)
						return Ok; // a repeated block, after a lost answer
					if (block != nextBlock || received + data.Length - 2 > length)
						return CrcError;
					nextBlock++;
					received += data.Length - 2;
					return Ok;
				}
				default: {
					bool complete = length >= 0 && received == length;
					if (complete)
						LastFileLength = length;
					length = -1;
					return complete ? Ok : CrcError;
				}
			}
		}
	}

	/// <summary>
	/// The boot loader session of one controller for the HEX file download (command 0xFA for a
	/// master, 0xFB for a slave controller): 0x80 opens the session, 0x01 starts the download
	/// (optionally with the internal address), 0x02 carries a block (block number, 2 bytes, low
	/// byte first, then the data), 0x03 the last block (or none, to end the session), 0x04 ends
	/// the link to a slave. The answers are FirmwareAcknowledgmentResponse values: 1 accepted,
	/// 28 block accepted and more expected, 29 last block accepted, 31 bad control (a frame out
	/// of order). Start answers no compatibility data, so the program skips that check.
	/// </summary>
	public sealed class ControllerFirmwareSession
	{
		private const byte Accepted = 1, AcceptedUnfinished = 28, AcceptedDone = 29, BadControl = 31;
		private bool open, started;
		private int nextBlock;

		public int BlocksReceived { get; private set; }

		public byte? Handle(int subCommand, byte[] data)
		{
			switch (subCommand) {
				case 0x80:
					open = true;
					started = false;
					return Accepted;
				case 0x01:
					if (!open)
						return BadControl;
					started = true;
					nextBlock = -1;
					BlocksReceived = 0;
					return Accepted;
				case 0x02:
				case 0x03: {
					if (subCommand == 0x03 && data.Length == 0) {
						// The session is closed without (more) data.
						open = started = false;
						return AcceptedDone;
					}
					if (!started || data.Length < 2)
						return BadControl;
					int block = data[0] | (data[1] << 8);
					if (nextBlock >= 0 && block != nextBlock && block != nextBlock - 1)
						return BadControl;
					if (nextBlock < 0 || block == nextBlock) {
						BlocksReceived++;
						nextBlock = block + 1;
					}
					if (subCommand == 0x03) {
						open = started = false;
						return AcceptedDone;
					}
					return AcceptedUnfinished;
				}
				case 0x04:
					open = started = false;
					return Accepted;
			}
			return null;
		}
	}
}
