namespace DRANOVIK.DS3.Protocols.Common.Firmware {
	using System.Text;

	using DRANOVIK.DS3.Utilities.IO;
	using DRANOVIK.DS3.Utilities;

	/// <summary>Manages a collection of firmware image blocks. <see cref="FirmwareImage" />s are generated from
	/// Intel Hex files using the <see cref="FirmwareImage.FromIntelHexFile" /> static method.</summary>
	public class FirmwareImage {
		/// <summary>The size of a firmware block in bytes.</summary>
		private const int BlockSize = 32;

		/// <summary>Initializes a <see cref="FirmwareImage" /> instance.</summary>
		public FirmwareImage() {
			Blocks = new FirmwareBlockCollection();
		}

		/// <summary>Gets and sets the firmware revision bytes.</summary>
		public byte[] RevisionBytes { get; set; }

		/// <summary>Gets the firmware blocks.</summary>
		public FirmwareBlockCollection Blocks { get; protected set; }

		/// <summary>Creates a new <see cref="FirmwareImage" /> from an Intel Hex file.</summary>
		/// <param name="firstBlockOffset">The CRC start offset within the first firmware block.</param>
		/// <param name="file">An instance of an Intel Hex file.</param>
		/// <param name="wordSize">The size of a firmware word. This is used for special calculations in the Intel Hex file.</param>
		/// <returns>An instance of <see cref="FirmwareImage" />.</returns>
		public static FirmwareImage FromIntelHexFile(byte firstBlockOffset, byte wordSize, IntelHexFile file) {
			// The image that is returned and blockList share the same block instances, so the
			// checksum written at the end is also visible in the image's blocks.
			FirmwareImage image = new FirmwareImage();

			// Create a list of blocks to calculate the CRC
			FirmwareImage blockList = new FirmwareImage();

			FirmwareImageBlock block = null;
			// StartAddress is static and is set only by the first address record, so it is cleared
			// here to keep it from carrying over from a previous file.
			FirmwareImageBlock.StartAddress = null;

			int linearAddress = 0;
			int recordAddress = 0;
			int numDataBytes = 0;
			ushort blockOffset = 0;
			ushort blockTotalOffset = 0;

			// The loop reads records in file order, and address records change linearAddress for
			// every data record that follows them.
			for (int i = 0; i < file.Records.Count; i++) {
				var record = file.Records[i];

				// Check for data record
				if (record is IntelHexDataRecord) {
					// Add data to firmware block
					var dataRecord = (IntelHexDataRecord)record;

					// Get block number
					var blockNumber = FirmwareImageBlock.GetBlockNumber(
						linearAddress, dataRecord.LOAD_OFFSET, 0, wordSize);

					// Get number of bytes to insert
					numDataBytes = dataRecord.DATA.Length;

					// Get the block offset
					blockOffset = FirmwareImageBlock.GetBlockOffset(dataRecord.LOAD_OFFSET, wordSize);
					// The offset is converted from words to bytes. For example, a word offset
					// of 4 with wordSize 2 becomes byte 8.
					blockOffset = (ushort)(blockOffset * wordSize);

					// Record the end of the data in the HEX record in this block...
					blockTotalOffset = (ushort)(blockOffset + numDataBytes);
					// The end offset is scaled by wordSize again and divided back before use.
					// For example, offset 8 plus 16 bytes gives 24, stored as 48, and 48 / 2 =
					// 24 for the CRC length.
					blockTotalOffset = (ushort)(blockTotalOffset * wordSize);

					// Need the following in case we're starting to fill in blocks
					// of a bootloader that only fills in part of one
					// hex record and puts its part into a later block. In this case
					// we need to fill up the blocks in between
					if (block != null) {
						// A jump of more than one block means blocks in between received no data.
						// They are added empty to the CRC list only, not to the returned image.
						if (blockNumber > block.BlockNumber + 1) {
							FillUp(blockList, blockNumber, block.BlockNumber);

							block = new FirmwareImageBlock(
								linearAddress, dataRecord.LOAD_OFFSET, recordAddress, wordSize);

							image.Blocks.Add(block);
							blockList.Blocks.Add(block);
						}

						if (blockNumber == block.BlockNumber) {
							// The data belongs to that block for sure...
							if ((blockOffset + numDataBytes) > BlockSize) {
								// Hmmm... we may have to split the record over two blocks
								var split = ByteHelper.Split(dataRecord.DATA, (BlockSize - blockOffset) - 1);

								var data1 = split[0];
								var data2 = split[1];

								ByteHelper.InsertAt(block.Data, data1, blockOffset);
								WriteDebugOutput(i, record.LOAD_OFFSET, block.BlockNumber, block.Data);

								// Create a new block and fill it in
								recordAddress = 0;
								numDataBytes = data2.Length;
								blockOffset = 0;
								blockTotalOffset = (ushort)(numDataBytes * wordSize);

								// The overflow goes into the next block. That block's number is
								// taken from the current block, not from the record address.
								block = new FirmwareImageBlock((ushort)(blockNumber + 1));

								ByteHelper.InsertAt(block.Data, data2, 0);
								image.Blocks.Add(block);
								blockList.Blocks.Add(block);

								WriteDebugOutput(i, record.LOAD_OFFSET, block.BlockNumber, block.Data);
							} else {
								// Nice and neat, the data just fits into the block
								ByteHelper.InsertAt(block.Data, dataRecord.DATA, blockOffset);
								WriteDebugOutput(i, record.LOAD_OFFSET, block.BlockNumber, block.Data);
							}
						} else {
							block = new FirmwareImageBlock(
								linearAddress, dataRecord.LOAD_OFFSET, blockOffset, wordSize);

							ByteHelper.InsertAt(block.Data, dataRecord.DATA, blockOffset);
							image.Blocks.Add(block);
							blockList.Blocks.Add(block);

							WriteDebugOutput(i, record.LOAD_OFFSET, block.BlockNumber, block.Data);
						}
					} else {
						block = new FirmwareImageBlock(
							linearAddress, dataRecord.LOAD_OFFSET, blockOffset, wordSize);

						ByteHelper.InsertAt(block.Data, dataRecord.DATA, blockOffset);
						image.Blocks.Add(block);
						blockList.Blocks.Add(block);

						WriteDebugOutput(i, record.LOAD_OFFSET, block.BlockNumber, block.Data);
					}
				} else if (record is IntelHexExtendedLinearAddressRecord) {
					var extendedLinearAddressRecord = (IntelHexExtendedLinearAddressRecord)record;
					var upperLinearAddressBitsRecord
						= extendedLinearAddressRecord.ULBA;

					// Set up the start address
					if (FirmwareImageBlock.StartAddress == null) {
						// This is only the first extended address in the file. Later records
						// change linearAddress but never StartAddress.
						FirmwareImageBlock.StartAddress = upperLinearAddressBitsRecord << 16;
					}

					// Calculate linear address
					linearAddress = upperLinearAddressBitsRecord << 16;
				} else if (record is IntelHexExtendedSegmentAddressRecord) {
					var extendedSegmentAddressRecord = (IntelHexExtendedSegmentAddressRecord)record;

					var upperSegmentBaseAddress = extendedSegmentAddressRecord.USBA;
					if (FirmwareImageBlock.StartAddress == null) {
						// A segment base is shifted by 4 bits, unlike the 16-bit shift used for
						// linear addresses. For example, USBA 0x1000 gives 0x10000.
						FirmwareImageBlock.StartAddress = upperSegmentBaseAddress << 4;
					}

					// Calculate "linear" address
					linearAddress = upperSegmentBaseAddress << 4;
				}
			}

			// Find out what to do with the revision bytes
			byte[] revBytes = new byte[10];
			// The 10 revision bytes are the last 10 data bytes, up to the end of the final data
			// record. This depends on block, blockOffset and numDataBytes still holding the values
			// from that record.
			int last = blockOffset + numDataBytes;
			if (last >= 10) {
				System.Buffer.BlockCopy(block.Data, last - 10, revBytes, 0, 10);
			} else {
				// We have to get the rest from the last block in that hex file
				int secondLast = 10 - last;

				// If the last block holds fewer than 10 bytes up to the end of the record, the rest
				// are taken from the tail of the block before it. For example, with 4 bytes, 6 come
				// from bytes 26 to 31 of the previous block and 4 from the last block.
				var lastTwo = image.Blocks[image.Blocks.Count - 2].Data;
				var lastOne = image.Blocks[image.Blocks.Count - 1].Data;

				var tmp1 = new byte[secondLast];
				var tmp2 = new byte[last];

				System.Buffer.BlockCopy(lastTwo, 32 - secondLast, tmp1, 0, secondLast);
				System.Buffer.BlockCopy(lastOne, 0, tmp2, 0, last);

				revBytes = ByteHelper.Concate(tmp1, tmp2);
			}
			image.RevisionBytes = revBytes;

			// Calculate check sum
			var crc = CalculateCrc(firstBlockOffset, blockList, blockTotalOffset / wordSize);
			// The trailer is CRC low byte, CRC high byte, then the marker 0xA5. These 3 bytes are
			// why 29 (BlockSize - 3) is the limit for fitting them in the current block.
			var ack = new byte[] { crc[0], crc[1], 0xA5 };

			// The trailer is inserted at the data end offset, so the CRC covers only the bytes in
			// front of it.
			if (blockTotalOffset / wordSize <= BlockSize - 3) {
				ByteHelper.InsertAt(block.Data, ack, (blockTotalOffset / wordSize));
			} else if (blockTotalOffset / wordSize < BlockSize) {
				// Part of the trailer fits in the current block and the remainder starts a new
				// block. That new block is added to the image only, never to blockList.
				var split = ByteHelper.Split(ack, (BlockSize - blockTotalOffset / wordSize) - 1);
				ByteHelper.InsertAt(block.Data, split[0], blockTotalOffset / wordSize);

				// Add new block at the end
				block = new FirmwareImageBlock((ushort)(block.BlockNumber + 1));
				ByteHelper.InsertAt(block.Data, split[1], 0);
				image.Blocks.Add(block);
			} else {
				// Add new block at the end
				block = new FirmwareImageBlock((ushort)(block.BlockNumber + 1));
				ByteHelper.InsertAt(block.Data, ack, 0);
				image.Blocks.Add(block);
			}

			WriteDebugOutput(0, 0, block.BlockNumber, block.Data);

			return image;
		}

		/// <summary>Fill up a firmware image in case of missing any blocks.</summary>
		/// <param name="image">Firmware image to fill up.</param>
		/// <param name="newBlockNumber">New block number.</param>
		/// <param name="oldBlockNumber">Old block number.</param>
		private static void FillUp(FirmwareImage image, int newBlockNumber, ushort oldBlockNumber) {
			while (newBlockNumber > oldBlockNumber + 1) {
				oldBlockNumber++;
				var block = new FirmwareImageBlock(oldBlockNumber);
				image.Blocks.Add(block);

				WriteDebugOutput(0, 0, oldBlockNumber, block.Data);
			}
		}

		/// <summary>Formats the firmware data of a block as hex text for debugging.</summary>
		/// <param name="iteration">The current firmware block iteration.</param>
		/// <param name="recordAddress">The address of the current record (in hex data record).</param>
		/// <param name="blockNumber">The current block number.</param>
		/// <param name="data">The firmware data.</param>
		private static void WriteDebugOutput(
			int iteration, int recordAddress, int blockNumber, byte[] data) {

			// The hex text is built but not written anywhere.
			StringBuilder hexData = new StringBuilder();
			foreach (byte b in data) {
				hexData.Append(string.Format("{0,2:X2} ", b));
			}
		}

		/// <summary>Calculates the CRC of the current <see cref="FirmwareImage" /> instance.</summary>
		/// <param name="firstBlockOffset">The first block offset to be calculated.</param>
		/// <param name="image">An instance of a <see cref="FirmwareImage" />.</param>
		/// <param name="lastBlockLength">The length of the last block.</param>
		/// <returns>A byte array containing the 2 CRC bytes.</returns>
		protected static byte[] CalculateCrc(byte firstBlockOffset, FirmwareImage image, int lastBlockLength) {
			// Some crazy protocol here:
			// We first take the CRC of all the bytes in the first block - starting from the firmware word offset in the block
			// Then from byte zero to lastBlockLength in the other blocks...
			ushort crcSeed = 0;
			for (int i = 0; i < image.Blocks.Count; i++) {
				var block = image.Blocks[i];

				// If it is the last block, only calculate the CRC to the length of the last block
				int stopAt = (i < image.Blocks.Count - 1) ? BlockSize : lastBlockLength;

				int startAt = 0;
				if (i == 0) {
					// Do it from the offset
					startAt = firstBlockOffset;
				}

				for (int j = startAt; j < stopAt; j++) {
					crcSeed ^= block.Data[j];
					for (int k = 0; k < 8; k++) {
						if ((crcSeed & 0x0001) != 0) {
							crcSeed >>= 1;
							crcSeed ^= 0xA001;
						} else {
							crcSeed >>= 1;
						}
					}
				}
			}

			// Seed is now a 16 bit unsigned integer - split accross two bytes
			var crc = new byte[] { (byte)crcSeed, (byte)(crcSeed >> 8) };
			return crc;
		}
	}
}
