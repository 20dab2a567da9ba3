/*
 * Checks how the core serializes and looks things up: a user configuration with nested inverter
 * groups is written to XML and read back, an ID collection is searched, and a view definition is
 * parsed into views, groups, items, editors and tables. Store and Load work as a pair. The
 * round-trip test stores the loaded copy again and compares the XML text, so anything lost on load
 * shows up as a string difference. CreateRegistration derives every identification field from the
 * address, so loaded values can be checked against that address.
 */
using System;
using System.IO;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using Xunit;

namespace DS3.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Every field follows from the address; for address 2 this gives PortID "COM2", PartNumber
		/// "PN-2", Variant 102 and firmware 2.3.2, which are the values the round-trip test expects
		/// for "West".
		/// </summary>
		private static InverterRegistration CreateRegistration(string title, int address)
		{
			InverterRegistration registration = new InverterRegistration
			{
				Title = title,
				InterfaceID = "RS232",
				PortID = "COM" + address,
				Identification = new InverterIdentification
				{
					ID = "ID" + address,
					PartNumber = "PN-" + address,
					Description = "Inverter " + address,
					Type = 2,
					Variant = 100 + address,
					Address = address,
					AcHardwareRevision = new Version(1, address),
					AcFirmwareRevision = new Version(2, 3, address)
				}
			};
			// One configuration value is added so that the round trip also covers the
			// registration's configuration collection.
			registration.Configuration.Add("RS232_BaudRate", "9600");
			return registration;
		}

		/// <summary>
		/// Stores the way ConfigurationManager.StoreUserConfiguration does and loads the way
		/// LoadUserConfiguration does.
		/// </summary>
		private static string Store(UserConfiguration configuration)
		{
			XmlDocument doc = new XmlDocument();
			Serializer.Serialize(doc, configuration);
			using (StringWriter writer = new StringWriter())
			{
				doc.Save(writer);
				return writer.ToString();
			}
		}

		private static UserConfiguration Load(string xml)
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, parsing fetches no external DTDs or entities.
			document.XmlResolver = null;
			document.LoadXml(xml);
			return Serializer.Deserialize<UserConfiguration>(document);
		}

		[Fact]
		public void UserConfigurationStoredToXmlLoadsBackEqual()
		{
			UserConfiguration original = new UserConfiguration { LoggingVerbosity = LoggingVerbosity.Head };
			InverterGroupRegistration roof = new InverterGroupRegistration { Title = "Roof" };
			roof.Childs.Add(CreateRegistration("East", 1));
			roof.Childs.Add(CreateRegistration("West", 2));
			InverterGroupRegistration barn = new InverterGroupRegistration { Title = "Barn" };
			barn.Childs.Add(CreateRegistration("South", 3));
			original.InverterGroups.Add(roof);
			original.InverterGroups.Add(barn);

			string xml = Store(original);
			UserConfiguration loaded = Load(xml);

			// Storing the loaded copy must give the same text as storing the original, so any
			// field dropped, added or reordered on load fails here before the single-field checks.
			Assert.Equal(xml, Store(loaded));
			Assert.Equal(LoggingVerbosity.Head, loaded.LoggingVerbosity);
			Assert.Equal(new[] { "Roof", "Barn" }, new[] { loaded.InverterGroups[0].Title, loaded.InverterGroups[1].Title });
			InverterGroupRegistration loadedRoof = Assert.IsType<InverterGroupRegistration>(loaded.InverterGroups[0]);
			Assert.Equal(2, loadedRoof.Childs.Count);
			Assert.Single(loaded.InverterGroups[1].Childs);
			IInverterRegistration west = Assert.IsType<InverterRegistration>(loadedRoof.Childs[1]);
			// Assert.Same shows that loading sets each child's Parent to the very group object
			// that holds it, not to an equal copy.
			Assert.Same(loadedRoof, west.Parent);
			Assert.Equal("West", west.Title);
			Assert.Equal("COM2", west.PortID);
			Assert.Equal("9600", west.Configuration.FindByID("RS232_BaudRate").Value);
			Assert.Equal("PN-2", west.Identification.PartNumber);
			Assert.Equal(102, west.Identification.Variant);
			Assert.Equal(2, west.Identification.Address);
			Assert.Equal(new Version(2, 3, 2), west.Identification.AcFirmwareRevision);
		}

		[Fact]
		public void BaseIdentifierCollectionFindsByExactID()
		{
			ConfigurationValueCollection values = new ConfigurationValueCollection { { "Port", "COM1" }, { "Baud", "9600" } };

			Assert.Equal("9600", values.FindByID("Baud").Value);
			// The lookup is case-sensitive: "baud" does not match "Baud", and the miss yields null
			// rather than an exception.
			Assert.Null(values.FindByID("baud"));
			Assert.True(values.ContainsID("Port"));
			values.RemoveByID("Port");
			Assert.False(values.ContainsID("Port"));
		}

		[Fact]
		public void ViewFileDeserializesIntoViewsGroupsAndItems()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(
				"<views title='Settings'>" +
				"  <add type='view' id='main' title='Main'>" +
				"    <resource culture='en-US' text='Main view'/>" +
				"    <add type='group' id='grid' title='Grid'>" +
				"      <add type='item' id='info' title='Info'/>" +
				"      <add type='group' id='limits' profile='support'>" +
				"        <add type='editor' id='Grid_MaxVoltage'><option id='high'/></add>" +
				"      </add>" +
				"    </add>" +
				"    <add type='table' id='table'><row id='row1'><add type='item' id='cell'/></row></add>" +
				"    <add type='view' id='expert' title='Expert'/>" +
				"  </add>" +
				"</views>");
			ViewCollection views = new ViewCollection();

			// Both calls are made, and the asserts then check the root's title as well as its
			// child views.
			views.DeserializeRoot(doc.DocumentElement);
			views.Deserialize(doc.DocumentElement);

			Assert.Equal("Settings", views.Title);
			// Only one top-level view is expected, because the nested "expert" view goes into
			// main.ChildViews. main.Items counts two entries, grid and table, because neither the
			// resource nor the nested view is an item.
			View main = Assert.Single(views);
			Assert.Equal("Main view", main.Resources.GetTextByCulture("en-US"));
			Assert.Equal("expert", Assert.Single(main.ChildViews).ID);
			Assert.Equal(2, main.Items.Count);
			ViewGroup grid = Assert.IsType<ViewGroup>(main.Items.FindByID("grid"));
			Assert.Equal("Grid", grid.Title);
			Assert.IsType<ViewItem>(grid.Items.FindByID("info"));
			ViewGroup limits = Assert.IsType<ViewGroup>(grid.Items.FindByID("limits"));
			Assert.Equal("support", limits.Profile);
			ViewEditor editor = Assert.IsType<ViewEditor>(Assert.Single(limits.Items));
			Assert.Equal("high", Assert.Single(editor.Options).ID);
			ViewTable table = Assert.IsType<ViewTable>(main.Items.FindByID("table"));
			// A table holds its rows, and each row holds its cells as Columns.
			Assert.Equal("cell", Assert.Single(Assert.Single(table.Rows).Columns).ID);
		}
	}
}
