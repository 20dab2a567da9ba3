namespace DRANOVIK.DS3.Protocols.Common.Firmware {
	/// <summary>
	/// One block of a firmware image: 32 bytes of flash and the number of the block, counted from
	/// the start address of the image. Bytes no record fills stay 0xFF, the value of erased flash.
	/// </summary>
	public class FirmwareImageBlock {
		/// <summary>The size of a firmware block in bytes.</summary>
		public const int Size = 32;

		/// <summary>Initializes an empty block with number 0.</summary>
		public FirmwareImageBlock() {
			Data = new byte[Size];
			for (int i = 0; i < Size; i++) {
				Data[i] = 0xFF;
			}
		}

		/// <summary>Initializes an empty block with the given number.</summary>
		public FirmwareImageBlock(ushort blockNumber) : this() {
			BlockNumber = blockNumber;
		}

		/// <summary>Initializes the empty block that holds the given address of a hex record.</summary>
		/// <param name="linearAddress">The address of the last extended address record.</param>
		/// <param name="loadOffset">The load offset of the data record.</param>
		/// <param name="blockOffset">The byte offset in the block at which the record's data starts;
		/// it does not change the block number.</param>
		/// <param name="wordSize">The size of a firmware word in bytes.</param>
		public FirmwareImageBlock(int linearAddress, ushort loadOffset, int blockOffset, int wordSize)
			: this((ushort)GetBlockNumber(linearAddress, loadOffset, 0, wordSize)) {
		}

		/// <summary>Gets or sets the block number that is sent with the block.</summary>
		public ushort BlockNumber { get; set; }

		/// <summary>Gets or sets the bytes of the block; null marks a block without data, which closes
		/// a download session.</summary>
		public byte[] Data { get; set; }

		/// <summary>Gets or sets the address of the first extended address record of the image that is
		/// being built; block numbers count from there. Null while no such record was read.</summary>
		public static int? StartAddress { get; set; }

		/// <summary>Gets the number of the block that holds an address: the distance from StartAddress
		/// in bytes, divided by the block size. The word size does not change it, as hex files give
		/// byte addresses.</summary>
		/// <param name="linearAddress">The address of the last extended address record.</param>
		/// <param name="loadOffset">The load offset of the data record.</param>
		/// <param name="offset">Further bytes to add to the address.</param>
		/// <param name="wordSize">The size of a firmware word in bytes.</param>
		public static int GetBlockNumber(int linearAddress, ushort loadOffset, int offset, int wordSize) {
			int address = linearAddress + loadOffset + offset - (StartAddress ?? 0);
			return address / Size;
		}

		/// <summary>Gets the offset of an address within its block, in words.</summary>
		/// <param name="loadOffset">The load offset of the data record.</param>
		/// <param name="wordSize">The size of a firmware word in bytes.</param>
		public static ushort GetBlockOffset(ushort loadOffset, int wordSize) {
			return (ushort)((loadOffset % Size) / wordSize);
		}
	}
}
