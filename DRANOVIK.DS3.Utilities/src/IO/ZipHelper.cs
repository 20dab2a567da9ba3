using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace DRANOVIK.DS3.Utilities.IO
{
	/// <summary>
	/// Utility-Klasse um das Entpacken von ZIP-Archiven zu vereinfachen.
	/// </summary>
	public static class ZipHelper
	{
		/// <summary>
		/// Extrahiert den Inhalt einer ZIP-Datei in das angegebene Verzeichnis.
		/// </summary>
		/// <param name="zipFileName">Zu entpackende ZIP-Datei.</param>
		/// <param name="targetDirectory">Verzeichnis, in das der Inhalt der ZIP-Datei gelangen soll.</param>
		public static bool ExtractZipFile(string zipFileName, string targetDirectory)
		{
			if (File.Exists(zipFileName))
			{
				using (ZipInputStream zipInput = new ZipInputStream(File.OpenRead(zipFileName)))
				{
					if (new FileInfo(zipFileName).Length == 0)
					{
						return true;
					}

					ZipEntry entry;
					while ((entry = zipInput.GetNextEntry()) != null)
					{
						// skip directory entries, as these are added automatically with file entries
						if (entry.IsDirectory) continue;

						// Entries whose names contain ".." or rooted paths can resolve outside the
						// target directory. The check below skips those entries.
						string directoryName = Path.Combine(targetDirectory, Path.GetDirectoryName(entry.Name));
						string fileName = Path.Combine(directoryName, Path.GetFileName(entry.Name));

						// skip entries that would end up outside the target directory
						if (!IsInsideDirectory(targetDirectory, fileName)) continue;
						
						if (directoryName.Length > 0)
						{
							Directory.CreateDirectory(directoryName);
						}

						if (fileName != String.Empty)
						{
							using (FileStream outputStream = File.Create(fileName))
							{
								// Copies the current entry in 2048-byte blocks until Read returns
								// 0, which marks the end of that entry.
								int size = 2048;
								byte[] data = new byte[2048];
								while (true)
								{
									size = zipInput.Read(data, 0, data.Length);
									if (size > 0)
									{
										outputStream.Write(data, 0, size);
									}
									else
									{
										break;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		private static bool IsInsideDirectory(string baseDirectory, string path)
		{
			// A trailing separator is added before the prefix test, so that for a base of "C:\out"
			// a path like "C:\outer\a.txt" does not pass. An empty base means the current
			// directory.
			string fullBase = Path.GetFullPath(String.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
			if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				fullBase += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Extrahiert den Inhalt der angegebenen Datei aus einer ZIP-Datei.
		/// </summary>
		/// <param name="zipFileName">Zu entpackende ZIP-Datei.</param>
		/// <param name="fileName">Filename from zip file.</param>
		/// <returns>Inhalt der gefundenen Datei oder null.</returns>
		public static Stream GetFileStreamFromZip(string zipFileName, string fileName)
		{
			// Names are matched as a suffix without regard to case, and the first matching entry
			// is returned. The whole entry is buffered in memory, and the caller owns the returned
			// stream.
			fileName = fileName.ToLower();

			using (ZipInputStream zipInput = new ZipInputStream(File.OpenRead(zipFileName)))
			{
				ZipEntry entry;
				while ((entry = zipInput.GetNextEntry()) != null)
				{
					if (!entry.IsDirectory && entry.Name.ToLower().EndsWith(fileName))
					{
						MemoryStream ms = new MemoryStream();

						int size;
						byte[] data = new byte[2048];
						do
						{
							size = zipInput.Read(data, 0, data.Length);
							if (size > 0)
							{
								ms.Write(data, 0, size);
							}
						}
						while (size > 0);

						// The stream is rewound so the caller reads from the start.
						ms.Seek(0, SeekOrigin.Begin);

						return ms;
					}
				}
			}

			return null;
		}
	}
}
