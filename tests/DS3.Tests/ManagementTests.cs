/*
 * Checks startup and product registration. Initialize must make each core manager resolvable
 * through Context and load exactly three interfaces. A SecurityManager must grant the default and
 * empty profile IDs, but refuse support and development without a registration file, and refuse a
 * support registration it wrote itself. The last two tests share the registration file in the user
 * data directory, so each deletes or rewrites it before building the SecurityManager that reads
 * it.
 */
using System.IO;
using System.Linq;
using System.Xml;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Management;
using Xunit;

namespace DS3.Tests
{
	public class ManagementTests
	{
		private static string RegistrationFile
		{
			get { return Path.Combine(ApplicationManagement.GetUserDataDirectory(), "registration.xml"); }
		}

		[Fact]
		public void InitializeRegistersTheServicesAndFindsTheInterfaces()
		{
			ApplicationManagement.Initialize();

			Assert.NotNull(Context.Get<IConfigurationManager>());
			Assert.NotNull(Context.Get<IInverterManager>());
			Assert.NotNull(Context.Get<IProtocolManager>());
			Assert.NotNull(Context.Get<ISecurityManager>());
			Assert.NotNull(Context.Get<IUpdateManager>());
			string[] ids = Context.Get<IInterfaceManager>().LoadInterfaces().Select(i => i.ID).OrderBy(i => i).ToArray();
			Assert.Equal(new[] { "DNS Ethernet", "Ethernet", "RS232" }, ids);
		}

		[Fact]
		public void WithoutRegistrationOnlyTheDefaultProfileIsGranted()
		{
			// Removing the file means the new SecurityManager starts with no registration at all.
			File.Delete(RegistrationFile);
			SecurityManager security = new SecurityManager();

			Assert.True(security.IsProfileGranted("default"));
			Assert.True(security.IsProfileGranted(""));
			Assert.False(security.IsProfileGranted("support"));
			Assert.False(security.IsProfileGranted("development"));
		}

		[Fact]
		public void UnsignedSupportRegistrationIsRefused()
		{
			// CreateProductRegistration writes the file as a side effect; reading it back shows
			// the support profile was stored, so the later refusal comes from the file's content
			// and not from a missing write.
			ProductRegistration registration = new SecurityManager().CreateProductRegistration("support", true);
			XmlDocument written = new XmlDocument();
			written.Load(RegistrationFile);
			Assert.Equal("support", written.DocumentElement.GetAttribute("profile"));

			// A second instance reads the file just written and still ends up with the default
			// profile.
			SecurityManager security = new SecurityManager();

			Assert.False(security.IsProfileGranted("support"));
			Assert.Equal("default", security.LoadProductRegistration().ProfileID);
		}
	}
}
