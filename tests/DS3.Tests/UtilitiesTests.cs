/*
 * Tests for the DS3 utility helpers. They parse Intel HEX text into typed records and check that a
 * bad checksum raises ArgumentException. They write a temporary zip and read it back both by
 * extracting it and by looking up one entry. They also run a processing queue to check that items
 * are handled in the order they were enqueued.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DRANOVIK.DS3.Utilities.Collections;
using DRANOVIK.DS3.Utilities.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace DS3.Tests
{
	public class UtilitiesTests
	{
		[Fact]
		public void IntelHexFileParsesRecordsAddressesAndData()
		{
			string hex = ":020000040001F9\n" +
				":0400100001020304E2\n" +
				":00000001FF\n";
			IntelHexFile file = IntelHexFile.Parse(hex);

			// The end-of-file record is expected to be left out of Records, so three lines give
			// two entries.
			Assert.Equal(2, file.Records.Count);
			var linear = Assert.IsType<IntelHexExtendedLinearAddressRecord>(file.Records[0]);
			Assert.Equal(1, linear.ULBA);
			var data = Assert.IsType<IntelHexDataRecord>(file.Records[1]);
			Assert.Equal(0x0010, data.LOAD_OFFSET);
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, data.DATA);
		}

		[Fact]
		public void IntelHexRecordWithBadChecksumIsRefused()
		{
			// This is the same data record with its checksum raised from E2 to E3, so the checksum
			// check must fail.
			Assert.Throws<System.ArgumentException>(() => IntelHexFile.Parse(":0400100001020304E3\n"));
		}

		[Fact]
		public void ZipHelperExtractsAndFindsEntries()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string zip = Path.Combine(dir, "update.zip");
			using (ZipOutputStream output = new ZipOutputStream(File.Create(zip)))
			{
				output.PutNextEntry(new ZipEntry("firmware/update.xml"));
				byte[] content = System.Text.Encoding.ASCII.GetBytes("<update/>");
				output.Write(content, 0, content.Length);
				output.CloseEntry();
			}

			ZipHelper.ExtractZipFile(zip, Path.Combine(dir, "out"));

			Assert.Equal("<update/>", File.ReadAllText(Path.Combine(dir, "out", "firmware", "update.xml")));
			// The lookup is expected to find the entry by its bare file name, ignoring case and
			// the directory inside the archive.
			using (StreamReader reader = new StreamReader(ZipHelper.GetFileStreamFromZip(zip, "UPDATE.XML")))
			{
				Assert.Equal("<update/>", reader.ReadToEnd());
			}
		}

		[Fact]
		public void AsyncProcessingQueueProcessesItemsInOrder()
		{
			List<int> processed = new List<int>();
			using (CountdownEvent done = new CountdownEvent(5))
			{
				// The handler locks the list and signals the countdown once per item, so the test
				// can wait until all five are handled.
				AsyncProcessingQueue<int> queue = new AsyncProcessingQueue<int>(i => { lock (processed) processed.Add(i); done.Signal(); });
				queue.EnsureStarted();
				for (int i = 0; i < 5; i++) queue.Enqueue(i);
				Assert.True(done.Wait(5000));
				Assert.True(queue.IsRunning);
				queue.Stop();
			}
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, processed);
		}
	}
}
