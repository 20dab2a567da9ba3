using System;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Configuration;

namespace DRANOVIK.DS3.Management
{
	/// <summary>
	/// The interface manager handles interface modules.
	/// </summary>
	public class InterfaceManager : IInterfaceManager
	{
		#region fields
		private InterfaceCollection interfaces;
		#endregion

		#region method
		/// <summary>
		/// Initializes the interface manager.
		/// </summary>
		public static void Initialize()
		{
			Context.RegisterService<IInterfaceManager>( new InterfaceManager() );
		}

		#region IInterfaceManager Members

		/// <inheritdoc/>
		public virtual InterfaceCollection LoadInterfaces()
		{
			// A failure while loading is passed on to the caller; the field stays null and the next
			// call tries again.
			try
			{
				if( interfaces == null )
				{
					interfaces = ApplicationManagement.LoadModules<IInterface, InterfaceCollection>();

				}
			}
			catch( Exception )
			{
				throw;
			}

			// A failed load has already thrown, so this is the loaded collection.
			return interfaces;
		}

		/// <inheritdoc/>
		public virtual IPort FindPort( string interfaceID, string portID )
		{
			foreach( IInterface iface in LoadInterfaces() )
			{
				if( iface.IsIDEqual( interfaceID ) )
				{
					foreach( IPort port in iface.GetPorts() )
					{
						if( port.IsIDEqual( portID ) )
						{
							return port;
						}
					}

					// Only the first matching interface is searched; if the port is not on it, the
					// lookup fails without trying other interfaces with the same ID.
					throw new InterfaceException( string.Format( "Port '{0}' on interface '{1}' not found.", portID, interfaceID ) );
				}
			}

			throw new InterfaceException( string.Format( "Interface '{0}' not found.", interfaceID ) );
		}
		#endregion
		#endregion
	}
}
