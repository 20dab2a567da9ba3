namespace DRANOVIK.DS3.Protocols.Common.Constants {
	/// <summary>No longer used because we have finally converted to use the commands.</summary>
	public enum ProtocolDelimiters : int {
		/// <summary>STX.</summary>
		STX = 0x02,
		/// <summary>ETX.</summary>
		ETX = 0x03,
		/// <summary>EQN.</summary>
		ENQ = 0x05,
		/// <summary>ACK.</summary>
		ACK = 0x06,
		/// <summary>NAK.</summary>
		NAK = 0x15
	};

	/// <summary>No longer used because we have finally converted to use the commands.</summary>
	public enum ProtocolFrameTypes : int {
		/// <summary>ACK.</summary>
		ACK = 0,
		/// <summary>NAK.</summary>
		NAK = 1,
		/// <summary>EQN.</summary>
		ENQ = 2
	};

	/// <summary>No longer used because we have finally converted to use the commands.</summary>
	public enum ProtocolReceiveStates : int {
		/// <summary>STX.</summary>
		STX = 0,
		/// <summary>EQN.</summary>
		ENQ = 1,
		/// <summary>ADDRESS.</summary>
		ADDR = 2,
		/// <summary>NB_DATA.</summary>
		NB_DATA = 3,
		/// <summary>CMD.</summary>
		CMD = 4,
		/// <summary>SUB_CMD.</summary>
		SUB_CMD = 5,
		/// <summary>DATA.</summary>
		DATA = 6,
		/// <summary>CRC_LOW.</summary>
		CRC_LOW = 7,
		/// <summary>CRC_HIGH.</summary>
		CRC_HIGH = 8,
		/// <summary>ETX.</summary>
		ETX = 9
	}

	/// <summary>No longer used because we have finally converted to use the commands.</summary>
	public enum ProtocolFramePositions : int {
		/// <summary>STX.</summary>
		STX = 0,
		/// <summary>FRAME_TYPE.</summary>
		FRAME_TYPE = 1,
		/// <summary>ADDR.</summary>
		ADDR = 2,
		/// <summary>NB_DATA.</summary>
		NB_DATA = 3,
		/// <summary>CMD.</summary>
		CMD = 4,
		/// <summary>SUB_CMD.</summary>
		SUB_CMD = 5,
		/// <summary>DATA_BEGIN.</summary>
		DATA_BEGIN = 6
	}
}
