/*
 * Resolves inverter identifications to installed inverter types, builds and initializes inverter
 * instances, and reads and writes settings snapshots as XML; it registers itself as the
 * IInverterManager service. Type modules are loaded once and cached. FindBestInverterType scores
 * each type against an identification, and CreateInverterInstance builds from the winner, so
 * registration initialization and the configuration manager's address lookup both depend on that
 * choice. Initialization walks registration trees recursively, while the collection helpers look
 * only at the direct children of each group and need every inverter already set.
 */
using System;
using System.Xml;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Management
{
	/// <summary>
	/// The inverter manager handles inverter modules.
	/// </summary>
	public class InverterManager : IInverterManager
	{
		#region fields
		/// <summary>
		/// Loaded type modules, filled on first use and never reset.
		/// </summary>
		private InverterTypeCollection inverterTypes;
		#endregion

		#region method
		/// <summary>
		/// Initializes the inverter manager.
		/// </summary>
		public static void Initialize()
		{
			Context.RegisterService<IInverterManager>( new InverterManager() );
		}

		#region IInverterManager Members

		/// <inheritdoc/>
		public virtual InverterTypeCollection LoadInverterTypes()
		{
			if( inverterTypes == null )
			{
				inverterTypes = ApplicationManagement.LoadModules<IInverterType, InverterTypeCollection>();
			}

			return inverterTypes;
		}

		/// <inheritdoc/>
		public virtual IInverterType FindBestInverterType( InverterIdentification identification )
		{
			IInverterType bestType = null;
			SupportIndication bestSupport = SupportIndication.Unsupported;

			SupportIndication support;
			foreach( IInverterType type in LoadInverterTypes() )
			{
				support = type.GetInverterSupport( identification );

				// Strictly greater, so a type is chosen only if it ranks above Unsupported, and on
				// a tie the earliest type in load order is kept. Example: for types reporting
				// Unsupported, S and S, where S ranks above Unsupported, the second type is
				// returned.
				if( support > bestSupport )
				{
					bestType = type;
					bestSupport = support;
				}
			}

			return bestType;
		}

		/// <inheritdoc/>
		public virtual IInverter CreateInverterInstance( InverterIdentification identification )
		{
			// The chosen type both creates the instance and is passed to its Initialize. When no
			// type ranks above Unsupported, a CoreException is thrown.
			IInverterType type = FindBestInverterType( identification );

			// no inverter installed
			if( type == null )
			{
				throw new CoreException( String.Format( "No inverter type found for {0}.", identification ) );
			}

			// create inverter instance
			IInverter inverter = type.CreateInverterInstance( identification );

			// init inverter instance
			inverter.Initialize( identification, type );

			return inverter;
		}

		/// <inheritdoc/>
		public virtual IInverter InitializeInverter( InverterIdentification identification )
		{
			IInverter inverter = this.CreateInverterInstance( identification );

			return inverter;
		}

		/// <inheritdoc/>
		public virtual void InitializeInverterRegistration( InverterGroupRegistrationCollection groups )
		{
			// go through the list of inverter groups
			foreach( IInverterGroupRegistration group in groups )
			{
				InitializeInverterRegistration( group );
			}
		}

		/// <inheritdoc/>
		public virtual void InitializeInverterRegistration( IInverterGroupRegistration group )
		{
			// go through the list of the childs in the group
			foreach( IInverterRegistration childRegistration in group.Childs )
			{
				// A child group is first walked recursively and then, like any other child, given
				// its own inverter below if it has none.
				if( childRegistration is IInverterGroupRegistration)
				{
					// child is a group; recursive call
					this.InitializeInverterRegistration( ( IInverterGroupRegistration )( childRegistration as InverterGroupRegistration ) );
				}

				// init the child
				this.InitializeInverterRegistration( childRegistration );
			}
		}

		/// <inheritdoc/>
		public virtual void InitializeInverterRegistration( IInverterRegistration registration )
		{
			// check if the inverter is already loaded
			if( registration.Inverter == null )
			{
				// init the inverter
				registration.Inverter = this.InitializeInverter( registration.Identification );
			}
		}

		/// <inheritdoc/>
		public virtual InverterTypeCollection CollectUniqueInverterTypes( InverterGroupRegistrationCollection groups )
		{
			// Types are merged in first-seen order across groups, with Contains deciding
			// duplicates. Every direct child must already have an inverter, since its Type is
			// read.
			InverterTypeCollection uniqueTypes = new InverterTypeCollection();

			// walk through the inverter groups
			foreach( IInverterGroupRegistration group in groups )
			{
				// walk through child items
				foreach( IInverterType type in CollectUniqueInverterTypes( group.Childs ) )
				{
					// add only new items
					if( !uniqueTypes.Contains( type ) )
					{
						uniqueTypes.Add( type );
					}
				}
			}

			return uniqueTypes;
		}

		/// <inheritdoc/>
		public virtual InverterTypeCollection CollectUniqueInverterTypes( InverterRegistrationCollection registrations )
		{
			InverterTypeCollection uniqueTypes = new InverterTypeCollection();

			// walk through the inverter group
			foreach( IInverterRegistration registration in registrations )
			{
				// only new items
				if( !uniqueTypes.Contains( registration.Inverter.Type ) )
				{
					uniqueTypes.Add( registration.Inverter.Type );
				}
			}

			return uniqueTypes;
		}

		/// <inheritdoc/>
		public virtual InverterRegistrationCollection CollectInvertersByType( InverterGroupRegistrationCollection groups, IInverterType type )
		{
			// Matches by reference equality on the type, over the direct children of each group
			// only.
			InverterRegistrationCollection inverters = new InverterRegistrationCollection();

			// walk through the inverter groups
			foreach( IInverterGroupRegistration group in groups )
			{
				// walk through the inverter registrations
				foreach( IInverterRegistration registration in group.Childs )
				{
					// check if registration is of type
					if( registration.Inverter.Type == type )
					{
						inverters.Add( registration );
					}
				}
			}

			return inverters;
		}

		/// <inheritdoc/>
		public virtual void SaveSnapshotToFile( IInverter inverter, string fileName )
		{
			SaveSnapshotToFile( inverter, ( InverterSettingCollection )null, fileName );
		}

		/// <inheritdoc/>
		public virtual void SaveSnapshotToFile( IInverter inverter, InverterSettingCollection settingsToSave, string fileName )
		{
			// group?
			if( inverter is IInverterGroup )
			{
				// create snapshot
				InverterGroupSnapshot groupSnapshot = new InverterGroupSnapshot( inverter, settingsToSave );

				// serialize snapshot
				XmlDocument doc = new XmlDocument();
				groupSnapshot.Serialize( doc );

				// write document
				doc.Save( fileName );
			}
			else
			{

				// Single inverters go through the FromInverter factory, while groups use the
				// InverterGroupSnapshot constructor; the settings collection is passed on as
				// given, null included.
				InverterSnapshot inverterSnapshot = InverterSnapshot.FromInverter( inverter, settingsToSave );

				// serialize snapshot
				XmlDocument doc = new XmlDocument();
				inverterSnapshot.Serialize( doc );

				// write file
				doc.Save( fileName );

			}
		}

		/// <inheritdoc/>
		public virtual void SaveSnapshotToFile( IInverter inverter, InverterSnapshot snapshot, string fileName )
		{
			// serialize snapshot
			XmlDocument doc = new XmlDocument();
			snapshot.Serialize( doc );

			// write file
			doc.Save( fileName );
		}

		/// <inheritdoc/>
		public virtual InverterSnapshot LoadSnapshotFromFile( IInverter inverter, string fileName )
		{
			// read file
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load( fileName );

			// deserialize
			InverterSnapshot snapshot = new InverterSnapshot();
			snapshot.Deserialize( doc );

			return snapshot;
		}

		/// <inheritdoc/>
		public virtual InverterGroupSnapshot LoadSnapshotsFromFile( IInverter inverter, string fileName )
		{
			// read file
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load( fileName );

			// group?
			if( inverter is IInverterGroup )
			{
				// deserialize group
				InverterGroupSnapshot groupSnapshot = new InverterGroupSnapshot();
				groupSnapshot.Deserialize( doc );

				return groupSnapshot;
			}
			else
			{
				// deserialize single snapshot
				InverterSnapshot inverterSnapshot = new InverterSnapshot();
				// For a single inverter only the first snapshot element anywhere in the file is
				// read. It is then wrapped in a one-item group, so both branches return the same
				// shape.
				inverterSnapshot.Deserialize( doc.SelectSingleNode( "//snapshot" ) );

				// create group with one item
				InverterGroupSnapshot groupSnapshot = new InverterGroupSnapshot();
				groupSnapshot.Add( inverterSnapshot );

				return groupSnapshot;
			}
		}


		/// <summary>
		/// Returns true only for a gradable type whose inverter, once operational, yields a
		/// lock-variant value that is present and not 5975. It returns false for a null
		/// registration or inverter, a non-gradable type, a failed connection, a missing value or
		/// any exception.
		/// </summary>
		public bool IsOpenForDowngrade( IInverterRegistration registration )
		{
			if( registration == null || registration.Inverter == null )
			{
				return false;
			}

			bool isOpen = registration.Inverter.Type.IsGradable;

			// only check gradable inverters
			if( isOpen )
			{
				IInverter inverter = registration.Inverter;

				try
				{
					// Describes the status setting to load; its ID is also the key used to read
					// the value back after LoadSetting.
					InverterSetting setting = new InverterSetting()
					{
						ID = "SetupScControl_LockVariant",
						Usage = InverterSettingUsage.Status,
						DataType = typeof( System.UInt16 )
					};

					// Port and protocol come from the registration's interface and port IDs and
					// are set on the inverter before connecting. FindPort throws when either ID is
					// not found, which lands in the catch.
					IPort port = Context.Get<IInterfaceManager>().FindPort( registration.InterfaceID, registration.PortID );
					IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol( port.Interface, inverter );

					inverter.Initialize( protocol );
					inverter.Initialize( port );

					// Connect is tried only when the inverter is not already operational. If it
					// still is not Operational afterwards, the result is false without an
					// exception.
					if( inverter.Status != InverterStatus.Operational )
					{
						inverter.Connect();
					}

					if( inverter.Status == InverterStatus.Operational )
					{
						protocol.LoadSetting( inverter, setting );
						InverterSettingValue value = inverter.GetSettingValueSetting( "SetupScControl_LockVariant" );

						// The value is cast straight to UInt16, matching the DataType declared
						// above; a different boxed type would throw and be caught.
						if( value == null || ( UInt16 )value.Value == 5975 )
						{
							isOpen = false;
						}
					}
					else
					{
						isOpen = false;
					}
				}
				catch( Exception )
				{
					// Any failure marks the inverter as Error, and the inverter is reported as
					// not open.
					inverter.SetStatus( InverterStatus.Error );
					// Any exception, from lookup, connection, loading or the cast, sets the
					// inverter's status to Error and yields false.
					isOpen = false;
				}

				return isOpen;
			}

			return false;
		}

		/// <summary>
		/// These capability checks read flags of the registration's inverter type and need both the
		/// registration and its inverter to be non-null.
		/// </summary>
		public bool IsGradable( IInverterRegistration registration )
		{
			return registration.Inverter.Type.IsGradable;
		}

		public bool HasErrorLogs( IInverterRegistration registration )
		{
			return registration.Inverter.Type.HasErrorLogs;
		}

		public bool HasGridSelection( IInverterRegistration registration )
		{
			return registration.Inverter.Type.HasGridSelection;
		}

		public bool HasG4Logs( IInverterRegistration registration )
		{
			return registration.Inverter.Type.HasG4Logs;
		}

		public bool IsSelftestCapable( IInverterRegistration registration )
		{
			return registration.Inverter.Type.IsSelftestCapable;
		}
		#endregion
		#endregion
	}
}
