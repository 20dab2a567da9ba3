using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace DRANOVIK.DS3.Utilities.Resources
{
	/// <summary>
	/// Utility zur Arbeit mit Ressourcen (wie Embedded Resources).
	/// </summary>
	public static class ResourceHelper
	{
		/// <summary>
		/// Liefert den Pfad zur Benutzerdaten-Verzeichnis der aktuell laufenden
		/// Anwendung. Ist das Verzeichnis noch nicht vorhanden, wird es angelegt.
		/// </summary>
		private static string GetUserDataDirectory()
		{
			// UserAppDataPath ends in a version segment. Dropping it keeps user files valid across
			// application versions.
			string userData = Application.UserAppDataPath;
			// entferne das letzte Pfadsegment (die Versionsnummer), gelangt so in den Parent-Pfad
			// zu den eigentlichen Anwendungseinstellungen
			userData = userData.Substring(0, userData.LastIndexOf(Path.DirectorySeparatorChar));
			if (!Directory.Exists(userData))
			{
				Directory.CreateDirectory(userData);
			}
			return userData;
		}

		/// <summary>
		/// Liefert den Stream zur angegebenen Datei die als Embedded Resource
		/// eingebettet ist.
		/// </summary>
		public static Stream FindEmbeddedFile(string fileName)
		{
			// GetCallingAssembly is taken here, so the resources searched are those of the
			// assembly that called this overload.
			return FindEmbeddedFile(Assembly.GetCallingAssembly(), fileName);
		}
		/// <summary>
		/// Liefert den Stream zur angegebenen Datei die als Embedded Resource
		/// eingebettet ist.
		/// </summary>
		/// <param name="exactMatch">Soll der Vergleich zwischen den der gefundenen
		/// Datei inkl. ihres Dateiendung (".extension") stattfinden oder nur zwischen
		/// dem Dateinamen?</param>
		public static Stream FindEmbeddedFile(Assembly assembly, string fileName, bool exactMatch)
		{
			// fallback to calling assembly
			if (assembly == null) 
			{
				// This resolves to the assembly that called this method directly.
				assembly = Assembly.GetCallingAssembly();
			}

			fileName = fileName.ToLower();

			// for exact match, we need to prepend a "." to the filename
			// to make sure that the last letters are exactly the same
			// as the filename as string.EndsWith(fileName) is used for comparison
			if (exactMatch)
			{
				// Example: "logo.png" becomes ".logo.png", so a resource named "App.biglogo.png"
				// no longer matches. Without exactMatch it would.
				fileName = "." + fileName;
			}
			foreach (string resourceName in assembly.GetManifestResourceNames())
			{
				// The first resource in manifest order that ends with the name is returned, and
				// the caller owns the stream.
				if (resourceName.ToLower().EndsWith(fileName))
				{
					return assembly.GetManifestResourceStream(resourceName);
				}
			}
			return null;
		}

		/// <summary>
		/// Liefert den Stream zur angegebenen Datei die als Embedded Resource
		/// eingebettet ist.
		/// </summary>
		public static Stream FindEmbeddedFile(Assembly assembly, string fileName)
		{
			return FindEmbeddedFile(assembly, fileName, false); 
		}

		/// <summary>
		/// Lädt eine XML-Datei aus den Ressourcen bzw. laufenden Assembly, Der Pfad innerhalb
		/// dieser Logik-Assembly muss nicht angegeben werden, E.g. "DefaultLayout.xml" reicht.
		/// Zudem wird das Benutzerdaten-Verzeichnis überprüft, ob eine Datei mit gleichen
		/// Namen liegt. Ist diese vorhanden, wird diese Datei geladen.
		/// </summary>
		public static XmlDocument LoadXmlFile(string fileName)
		{
			return LoadXmlFile(Assembly.GetCallingAssembly(), fileName);
		}
		/// <summary>
		/// Lädt eine XML-Datei aus den Ressourcen bzw. laufenden Assembly, Der Pfad innerhalb
		/// dieser Logik-Assembly muss nicht angegeben werden, E.g. "DefaultLayout.xml" reicht.
		/// Zudem wird das Benutzerdaten-Verzeichnis überprüft, ob eine Datei mit gleichen
		/// Namen liegt. Ist diese vorhanden, wird diese Datei geladen.
		/// </summary>
		/// <param name="exactMatch">Soll der Vergleich zwischen den der gefundenen
		/// Datei inkl. ihres Dateiendung (".extension") stattfinden oder nur zwischen
		/// dem Dateinamen?</param>
		public static XmlDocument LoadXmlFile(Assembly assembly, string fileName, bool exactMatch)
		{
			// A file at <user data>\<assembly name>\<fileName> overrides the embedded resource of
			// the same name.
			string userDataPath = GetUserDataDirectory();
			string userDataFileName = Path.Combine(userDataPath, assembly.GetName().Name);
			userDataFileName = Path.Combine(userDataFileName, fileName);
			// suche die Datei im Benutzerdaten-Verzeichnis
			if (File.Exists(userDataFileName))
			{
				XmlDocument document = new XmlDocument();
				// A null resolver stops external DTDs and entities from being fetched while
				// loading.
				document.XmlResolver = null;
				document.Load(userDataFileName);
				return document;
			}
			
			// suche die Datei im durch Assembly gegebenen Namespace
			Stream xmlStream = FindEmbeddedFile(assembly, fileName, exactMatch); 
			if (xmlStream != null)
			{
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				using (xmlStream)
				{
					document.Load(xmlStream);
				}
				return document;
			}
			return null;
		}
		/// <summary>
		/// Lädt eine XML-Datei aus den Ressourcen bzw. laufenden Assembly, Der Pfad innerhalb
		/// dieser Logik-Assembly muss nicht angegeben werden, E.g. "DefaultLayout.xml" reicht.
		/// Zudem wird das Benutzerdaten-Verzeichnis überprüft, ob eine Datei mit gleichen
		/// Namen liegt. Ist diese vorhanden, wird diese Datei geladen.
		/// </summary>
		public static XmlDocument LoadXmlFile(Assembly assembly, string fileName)
		{
			return LoadXmlFile(assembly, fileName, false);
		}

		/// <summary>
		/// Lädt den Inhalt einer Textdatei aus den Ressourcen bzw. laufenden Assembly,
		/// Der Pfad innerhalb dieser Logik-Assembly muss nicht angegeben werden
		/// E.g. "DefaultText.txt" reicht.
		/// </summary>
		public static string LoadTextFile(string fileName)
		{
			return LoadTextFile(Assembly.GetCallingAssembly(), fileName);
		}
		/// <summary>
		/// Lädt den Inhalt einer Textdatei aus den Ressourcen bzw. laufenden Assembly,
		/// Der Pfad innerhalb dieser Logik-Assembly muss nicht angegeben werden
		/// E.g. "DefaultText.txt" reicht.
		/// </summary>
		public static string LoadTextFile(Assembly assembly, string fileName)
		{
			Stream textStream = FindEmbeddedFile(assembly, fileName);
			if (textStream != null)
			{
				// Disposing the reader also closes the resource stream.
				using (StreamReader reader = new StreamReader(textStream))
				{
					return reader.ReadToEnd();
				}
			}
			return null;
		}

		/// <summary>
		/// Lädt ein Image aus den Ressourcen bzw. laufenden Assembly, der Pfad innerhalb
		/// dieser Logik-Assembly muss nicht angegeben werden, E.g. "image.jpg" reicht.
		/// </summary>
		public static Image LoadImageFile(string fileName)
		{
			// seperate <assembly>, <filename> notation?
			string[] tokens = fileName.Split(',');
			if (tokens.Length > 1)
			{
				return LoadImageFile(tokens[0].Trim(), tokens[1].Trim());
			}

			return LoadImageFile(Assembly.GetCallingAssembly(), fileName);
		}
		/// <summary>
		/// Lädt ein Image aus den Ressourcen der angegebenen Assembly.
		/// Die Assembly kann auch auf eine andere Assembly außerhalb dranovik eigenen Embedded
		/// Resourcen Speichers verweisen. Dazu muss das Katalogverzeichnis dranovik Resources-Pfades
		/// z.B. "/Resources" explitit mit angegeben werden: Embedded Resources sind immer im 
		/// Namensraum der Assembly abgelegt und es gilt für den Dateinamen "." als Pfad-
		/// trenner! Die assemblyName-Angabe wird durch AppDomain mit der Assembly
		/// assoziiert, es muss also nicht der volle Name angegeben werden, es reicht
		/// der vordere Teil dranovik Assembly-Namens.
		/// </summary>
		public static Image LoadImageFile(string assemblyName, string fileName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Assemblies are matched by a prefix of the full name, and the first loaded match
				// is used.
				if (assembly.FullName.StartsWith(assemblyName))
				{
					return LoadImageFile(assembly, fileName);
				}
			}

			return null;
		}
		/// <summary>
		/// Lädt ein Image aus den Ressourcen bzw. der angegebenen Assembly,
		/// der Pfad innerhalb der Assembly muss nicht angegeben werden, E.g. 
		/// "image.jpg" reicht.
		/// </summary>
		public static Image LoadImageFile(Assembly assembly, string fileName)
		{
			Stream imageStream = FindEmbeddedFile(assembly, fileName);
			if (imageStream == null)
			{
				return null;
			}
			// The image is created from the resource stream, which is not closed here.
			return Image.FromStream(imageStream);
		}
	}
}
