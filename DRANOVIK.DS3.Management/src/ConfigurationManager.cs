/*
 * Keeps a single UserConfiguration in memory, registers itself as the IConfigurationManager
 * service, and moves that configuration between XML files in the user data directory. Loading
 * reads a file only when nothing is held or the state is Unloaded. If the file is missing or fails
 * to load, it falls back to a new configuration. Storing serializes the held configuration and
 * swallows exceptions, so success is recorded in a flag that the default-file store reads after
 * its inner call. The address lookups load the default file first when nothing is held.
 */
using System.IO;
using System.Xml;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Management
{
	/// <summary>
	/// The configuration manager handles the loading and storing of user configurations.
	/// </summary>
	public class ConfigurationManager : IConfigurationManager
	{
		#region fields
		private const string defaultConfigurationFileName = "default.xml";
		private UserConfiguration userConfiguration = null;
		/// <summary>
		/// Lets the parameterless store learn the outcome, because the inner store swallows
		/// exceptions and returns nothing.
		/// </summary>
		private bool lastStoreSucceeded = false;
		#endregion

		#region methods
		/// <summary>
		/// Initializes the configuration manager.
		/// </summary>
		public static void Initialize()
		{
			Context.RegisterService<IConfigurationManager>( new ConfigurationManager() );
		}

		#region IConfigurationManager Members

		/// <inheritdoc/>
		public UserConfiguration NewUserConfiguration()
		{
			userConfiguration = new UserConfiguration();

			return userConfiguration;
		}

		/// <inheritdoc/>
		public virtual UserConfiguration LoadUserConfiguration( string userCofigurationFileName )
		{
			// A null or empty name re-enters this method with default.xml through the
			// parameterless overload; the held configuration is then returned below.
			if( string.IsNullOrEmpty( userCofigurationFileName ) )
			{
				LoadUserConfiguration();
			}
			else
			{
				// While a configuration is held and the state is not Unloaded, it is returned as
				// is, even if a different file name is asked for.
				if( userConfiguration == null || ConfigurationState == ConfigurationState.Unloaded )
				{
					string configurationFileName = Path.Combine( ApplicationManagement.GetUserDataDirectory(), userCofigurationFileName );

					if( File.Exists( configurationFileName ) )
					{
						XmlDocument document = new XmlDocument();
						document.XmlResolver = null;

						try
						{
							// The document is handed to the deserializer only when it loaded.
							document.Load( configurationFileName );

							// The state becomes LoadedFromFile only when loading and deserializing
							// both finish. On any exception the field and state are left as they
							// were, and a new configuration is created below if none is held.
							userConfiguration = Serializer.Deserialize<UserConfiguration>( document );

							ConfigurationState = ConfigurationState.LoadedFromFile;
						}
						catch
						{
						}
					}

					if( userConfiguration == null )
					{
						NewUserConfiguration();
					}
				}
			}
			return userConfiguration;
		}

		/// <inheritdoc/>
		public UserConfiguration LoadUserConfiguration()
		{
			return LoadUserConfiguration( defaultConfigurationFileName );
		}

		/// <inheritdoc/>
		public void UnloadUserConfiguration()
		{
			if( userConfiguration != null )
			{
				this.userConfiguration.ConfigurationFileName = defaultConfigurationFileName;

				foreach( IInverterGroupRegistration group in this.userConfiguration.InverterGroups )
				{
					foreach( IInverterRegistration registration in group.Childs )
					{
						if( registration != null )
						{
							registration.Disconnect();
						}
					}
				}

				this.userConfiguration.InverterGroups.Clear();

				userConfiguration = null;
			}

			// Runs even when nothing was held. The default file is deleted, so the next load finds
			// no file and starts a new configuration.
			ConfigurationState = ConfigurationState.Unloaded;

			string configurationFileName = Path.Combine( ApplicationManagement.GetUserDataDirectory(), defaultConfigurationFileName );
			File.Delete( configurationFileName );
		}

		/// <inheritdoc/>
		public bool DefaultConfigurationExists
		{
			get
			{
				string configurationFileName = Path.Combine( ApplicationManagement.GetUserDataDirectory(), defaultConfigurationFileName );

				return new FileInfo( configurationFileName ).Exists;
			}
		}

		/// <inheritdoc/>
		public virtual void StoreUserConfiguration( string configurationFileName )
		{
			// Cleared first, so any failure below, including having no configuration held, leaves
			// it false.
			lastStoreSucceeded = false;
			try
			{
				this.userConfiguration.ConfigurationFileName = configurationFileName;

				// serialize to file
				XmlDocument doc = new XmlDocument();
				Serializer.Serialize( doc, userConfiguration );

				// write file
				doc.Save( configurationFileName );
				
				ConfigurationState = ConfigurationState.LoadedFromFile;
				lastStoreSucceeded = true;
			}
			catch
			{
			}
		}

		/// <inheritdoc/>
		public virtual void StoreUserConfiguration()
		{
			// Storing to the default file ends in Saved, while storing to any other path ends in
			// LoadedFromFile.
			string configurationFileName = Path.Combine( ApplicationManagement.GetUserDataDirectory(), defaultConfigurationFileName );

			this.StoreUserConfiguration( configurationFileName );

			// This overrides the LoadedFromFile state set inside the call, only when saving
			// succeeded.
			if( lastStoreSucceeded )
			{
				ConfigurationState = ConfigurationState.Saved;
			}
		}

		/// <inheritdoc/>
		public ConfigurationState ConfigurationState
		{
			get;
			set;
		}

		/// <inheritdoc/>
		public IInverter GetInverterAtAddress( int address )
		{
			// Only the direct children of each group are compared, unlike
			// GetRegistrationFormAddress. On a match a new instance is created through the
			// inverter manager; null is returned when no address matches.
			UserConfiguration config = LoadUserConfiguration();
			IInverter inverter = null;

			foreach( InverterGroupRegistration registration in config.InverterGroups )
			{
				foreach( IInverterRegistration inverterRegistration in registration.Childs )
				{
					if( address == inverterRegistration.Identification.Address )
					{
						inverter = Context.Get<IInverterManager>().CreateInverterInstance( inverterRegistration.Identification );
						return inverter;
					}
				}
			}

			return inverter;
		}
		/// <inheritdoc/>
		public IInverterRegistration GetRegistrationFormAddress( int address )
		{
			IInverterRegistration registration = null;
			UserConfiguration config = LoadUserConfiguration();

			foreach( InverterGroupRegistration reg in config.InverterGroups )
			{
				registration = test( address, reg );
				if( registration != null )
					break;
			}
			return registration;
		}
		/// <summary>
		/// Depth-first search: each child's own address is checked before descending into it when
		/// it is a group, so a matching group wins over its contents. Example: looking for 3 among
		/// children 1 and a group holding 3 checks 1, then the group itself, then finds 3 inside
		/// it.
		/// </summary>
		private IInverterRegistration test( int address, InverterGroupRegistration registration )
		{
			IInverterRegistration registrationitem = null;
			foreach( IInverterRegistration inverterRegistration in registration.Childs )
			{
				if( address == inverterRegistration.Identification.Address )
				{
					registrationitem = inverterRegistration;
					break;
				}
				if( inverterRegistration is InverterGroupRegistration )
				{
					registrationitem = test( address, inverterRegistration as InverterGroupRegistration );
					if( registrationitem != null )
						break;
				}
			}
			return registrationitem;
		}

		/// <inheritdoc/>
		public void UpdateConfiguration( InverterIdentification identification )
		{
			if( userConfiguration != null )
			{
				for( int i = 0; i < userConfiguration.InverterGroups.Count; i++ )
				{
					InverterRegistrationCollection registrations = userConfiguration.InverterGroups[i].Childs;
					for( int j = 0; j < registrations.Count; j++ )
					{
						// Every direct child with that address is updated, not only the first.
						// Afterwards the default file is stored even if nothing matched.
						if( registrations[j].Identification.Address == identification.Address )
						{
							registrations[j].Identification = identification;
						}
					}
				}
				StoreUserConfiguration();
			}
		}
		#endregion
		#endregion
	}
}
