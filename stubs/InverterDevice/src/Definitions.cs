// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// Reads the definition data of an inverter type: the settings files that the program's
// protocol layer reads too (019 GenericProtocol, format described in 019's CommonSettings.xml).
// A device takes from them which command and sub commands each setting uses, how many bytes its
// value has, how the value is laid out (commandtype) and the value it holds before anything is
// written ("initial"). The files are taken from the built assemblies (embedded resources named
// <root namespace>.<file name>) or from the source tree (<part folder>/Resources/<file name>).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace InverterDevice
{
	/// <summary>One setting of a definition file that names a command.</summary>
	public sealed class SettingDefinition
	{
		public string Id;
		public int Command;
		public int ReadSubCommand;
		/// <summary>-1 when the setting cannot be written.</summary>
		public int WriteSubCommand = -1;
		public int Size;
		/// <summary>The class name of the command (without namespace for 019's commands).</summary>
		public string CommandType;
		public string Usage;
		/// <summary>The "initial" attribute, or null.</summary>
		public string Initial;
		/// <summary>The ids of the settings whose values this one carries one after the other
		/// (a nested settings list, as a MultiSettingCommand writes them), or an empty list.</summary>
		public List<string> Children = new List<string>();
		/// <summary>The file the definition came from.</summary>
		public string Source;

		public bool IsReadable { get { return Usage == null || !Usage.Equals("Write", StringComparison.OrdinalIgnoreCase); } }
		public bool IsWritable { get { return WriteSubCommand >= 0x80; } }

		/// <summary>Reads a setting element; null when it names no command.</summary>
		public static SettingDefinition FromXml(XmlElement element, string source)
		{
			string command = Attribute(element, "command");
			if (command == null)
				return null;
			var definition = new SettingDefinition {
				Id = Attribute(element, "id"),
				Command = ParseNumber(command),
				ReadSubCommand = ParseNumber(Attribute(element, "read") ?? "0"),
				Size = ParseNumber(Attribute(element, "size") ?? "0"),
				CommandType = ShortTypeName(Attribute(element, "commandtype")),
				Usage = Attribute(element, "usage"),
				Initial = Attribute(element, "initial"),
				Source = source
			};
			string write = Attribute(element, "write");
			if (write != null && !string.Equals(definition.Usage, "Read", StringComparison.OrdinalIgnoreCase))
				definition.WriteSubCommand = ParseNumber(write);
			XmlNode children = element.SelectSingleNode("settings");
			if (children != null) {
				foreach (XmlNode child in children.ChildNodes) {
					if (child is XmlElement && child.Name == "setting" && Attribute((XmlElement)child, "id") != null)
						definition.Children.Add(Attribute((XmlElement)child, "id"));
				}
			}
			return definition;
		}

		public static int ParseNumber(string text)
		{
			text = text.Trim();
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return int.Parse(text, CultureInfo.InvariantCulture);
		}

		internal static string Attribute(XmlElement element, string name)
		{
			XmlAttribute attribute = element.Attributes[name];
			return attribute != null ? attribute.Value : null;
		}

		/// <summary>"Ns.Commands.ByteSettingCommand, Assembly" gives "ByteSettingCommand".</summary>
		private static string ShortTypeName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			int comma = name.IndexOf(',');
			if (comma >= 0)
				name = name.Substring(0, comma);
			int dot = name.LastIndexOf('.');
			return (dot >= 0 ? name.Substring(dot + 1) : name).Trim();
		}

		public override string ToString()
		{
			return string.Format("{0} 0x{1:X2}/0x{2:X2}{3} size {4} {5}", Id, Command, ReadSubCommand,
				IsWritable ? string.Format("/0x{0:X2}", WriteSubCommand) : "", Size, CommandType);
		}
	}

	/// <summary>
	/// Finds definition files by assembly name and file name in the places given with
	/// --definitions: a folder of built assemblies (bin/) or the root of the source tree.
	/// </summary>
	public sealed class DefinitionLibrary
	{
		public const string ProtocolsCommon = "DRANOVIK.DS3.Protocols.Common";
		public const string InvertersCommon = "DRANOVIK.DS3.Inverters.Common";
		public const string CommonSettingsFile = "CommonSettings.xml";

		private readonly List<string> places = new List<string>();
		private readonly Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);

		public void AddPlace(string path)
		{
			places.Add(Path.GetFullPath(path));
		}

		public IList<string> Places { get { return places; } }

		/// <summary>Loads a definition file, looked for in the assembly named first, then in
		/// Inverters.Common and Protocols.Common (as the program does), and the files its "parent"
		/// attributes name. Later files replace the settings of the same id of their parents.</summary>
		public Dictionary<string, SettingDefinition> LoadSettings(string assemblyName, string fileName)
		{
			var chain = new List<KeyValuePair<string, XmlDocument>>();
			var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			string file = fileName;
			while (!string.IsNullOrEmpty(file) && seen.Add(file)) {
				string where;
				XmlDocument document = Find(assemblyName, file, out where)
					?? Find(InvertersCommon, file, out where)
					?? Find(ProtocolsCommon, file, out where);
				if (document == null) {
					if (chain.Count == 0)
						throw new FileNotFoundException(string.Format(
							"Definition file {0} of {1} not found in: {2}", file, assemblyName, string.Join(", ", places)));
					throw new FileNotFoundException(string.Format(
						"Parent definition file {0} (named by {1}) not found in: {2}", file, chain[0].Key, string.Join(", ", places)));
				}
				chain.Insert(0, new KeyValuePair<string, XmlDocument>(where, document));
				file = SettingDefinition.Attribute(document.DocumentElement, "parent");
			}

			var settings = new Dictionary<string, SettingDefinition>(StringComparer.OrdinalIgnoreCase);
			foreach (var link in chain) {
				foreach (XmlNode node in link.Value.DocumentElement.ChildNodes) {
					var element = node as XmlElement;
					if (element == null || element.Name != "setting")
						continue;
					SettingDefinition definition = SettingDefinition.FromXml(element, link.Key);
					if (definition != null && definition.Id != null)
						settings[definition.Id] = definition;
				}
			}
			return settings;
		}

		/// <summary>Looks for a file of an assembly in each place; null when none has it.</summary>
		public XmlDocument Find(string assemblyName, string fileName, out string where)
		{
			foreach (string place in places) {
				// A folder of built assemblies.
				string dll = Path.Combine(place, assemblyName + ".dll");
				if (File.Exists(dll)) {
					Stream stream = FindResource(dll, assemblyName, fileName);
					if (stream != null) {
						where = dll + "!" + fileName;
						return Load(stream);
					}
				}
				// The source tree: the part folder holds <assembly name>.csproj.
				if (Directory.Exists(place)) {
					foreach (string folder in Directory.GetDirectories(place)) {
						if (!File.Exists(Path.Combine(folder, assemblyName + ".csproj")))
							continue;
						string path = Path.Combine(Path.Combine(folder, "Resources"), fileName);
						if (File.Exists(path)) {
							where = path;
							return Load(File.OpenRead(path));
						}
					}
				}
			}
			where = null;
			return null;
		}

		private Stream FindResource(string dll, string assemblyName, string fileName)
		{
			Assembly assembly;
			if (!assemblies.TryGetValue(dll, out assembly)) {
				// Only the resources are read; no code of the program runs here.
				assembly = Assembly.ReflectionOnlyLoadFrom(dll);
				assemblies[dll] = assembly;
			}
			string name = assembly.GetManifestResourceNames().FirstOrDefault(n =>
				n.Equals(assemblyName + "." + fileName, StringComparison.OrdinalIgnoreCase))
				?? assembly.GetManifestResourceNames().FirstOrDefault(n =>
				n.EndsWith("." + fileName, StringComparison.OrdinalIgnoreCase));
			return name != null ? assembly.GetManifestResourceStream(name) : null;
		}

		private static XmlDocument Load(Stream stream)
		{
			using (stream) {
				var document = new XmlDocument { XmlResolver = null };
				document.Load(stream);
				return document;
			}
		}
	}
}
