/*
 * Lets the user pick a serial port and baud rate, restores the last choices from application
 * settings, and saves each new complete choice back. Initialize fills and preselects the lists in
 * a fixed order, then CheckInputs raises InputRequested for the first missing input, checked as
 * interface, then port, then baud rate. The interface is always looked up by the ID "RS232" from
 * the interface manager. Protocol and ConfigurationValueCollection derive connection settings from
 * the current interface, Inverter and BaudRate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.Windows.Properties;
using Telerik.WinControls.UI;

namespace DRANOVIK.Windows
{
	public partial class ConnectionControl : UserControl
	{
		#region Fields
		private IInterface currentInterface;
		private IProtocol currentProtocol;
		private ConfigurationValueCollection currentConfigurationValueCollection;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionControl" /> class.
		/// </summary>
		public ConnectionControl( )
		{
			InitializeComponent( );
		}
		#endregion Constructors


		#region Initialization
		public void Initialize( )
		{
			DisplayInterfaces( );
			SelectLastInterface( );
			// DisplayPorts reads currentInterface directly, so SelectLastInterface must run first
			// or the port list stays empty.
			DisplayPorts();
			// Selecting an item raises CB_Port_SelectedIndexChanged, which sets Port.
			SelectLastPort();

			DisplayBaudRates();
			SelectLastBaudRate();

			// Runs last so it sees the restored selections.
			CheckInputs();
		}
		#endregion Initialization


		#region Validation
		private void CheckInputs()
		{
			// interface
			if ( Interface == null )
			{
				// Each check returns, so only the first missing input is reported; with no
				// interface, port and baud rate are not checked.
				OnInputNeeded( new InputNeededEventArgs { Input = InputNeededType.Interface } );
				return;
			}
			// The port list is fetched again on each check, so a saved port that the interface no
			// longer offers counts as missing.
			var ports = new List<string>();
			foreach ( var p in Interface.GetPorts())
			{
				ports.Add(p.ID);
			}
			// port
			if ( Port == null || !ports.Contains(Port.ID) )
			{
				OnInputNeeded( new InputNeededEventArgs { Input = InputNeededType.Port } );
				return;
			}
			// baudrate
			if ( BaudRate == null )
			{
				OnInputNeeded( new InputNeededEventArgs { Input = InputNeededType.BaudRate } );
				return;
			}
		}
		#endregion Validation

		#region Events
		public event EventHandler<InputNeededEventArgs> InputRequested;
		private void OnInputNeeded( InputNeededEventArgs e )
		{
			if ( InputRequested != null )
			{
				InputRequested( this, e );
			}
		}
		#endregion Events


		#region Properties
		[Browsable( false )]
		public bool IsValid
		{
			get
			{
				// Applies the same checks as CheckInputs without raising events; when Interface is
				// null the port check is skipped and the result stays false.
				var result = true;
				result &= Interface != null;
				if (result)
				{
					var ports = new List<string>();
					foreach ( var p in Interface.GetPorts())
					{
						ports.Add(p.ID);
					}
					result &= Port != null && ports.Contains(Port.ID);
				}
				result &= BaudRate != null;
				return result;
			}
		}

		[Browsable( false )]
		public IInterface Interface
		{
			get
			{
				// A null interface is looked up again on every read, so reads keep querying the
				// interface manager while no "RS232" interface exists.
				if ( currentInterface == null )
				{
					SelectLastInterface( );
				}
				return currentInterface;
			}
			protected set
			{
				currentInterface = value;
			}
		}
		protected void DisplayInterfaces()
		{

		}
		protected void SelectLastInterface()
		{
			Interface = Context.Get<IInterfaceManager>( ).LoadInterfaces( ).Find( item => item.ID == "RS232" );
		}

		[Browsable( false )]
		public IPort Port { get; protected set; }
		protected void DisplayPorts()
		{
			CB_Port.Items.Clear( );
			if ( currentInterface != null)
			{
				foreach ( var p in Interface.GetPorts())
				{
					var item = new RadComboBoxItem( ) { Text = p.Name, Name = p.ID, Tag = p };
					CB_Port.Items.Add( item );
				}
			}
		}
		protected void SelectLastPort( )
		{
			var lastPortID = Settings.Default.LastPortId;
			if (Interface != null && Interface.GetPorts().Exists( item => item.ID == lastPortID ))
			{
				// The items indexer looks an item up by its Name, which DisplayPorts set to the
				// port ID.
				CB_Port.SelectedItem = CB_Port.Items[ lastPortID ];
			}
		}
		private void CB_Port_SelectedIndexChanged( object sender, EventArgs e )
		{
			var selectedItem = ((RadComboBox)sender).SelectedItem;
			if ( selectedItem != null )
			{
				this.Port = (IPort)selectedItem.Tag;
				// SaveSettings writes only once both values are set, so restoring the port during
				// Initialize, before any baud rate, saves nothing.
				SaveSettings( );
			}
		}

		public string BaudRate { get; protected set; }
		protected void DisplayBaudRates()
		{
			CB_BaudRate.Items.Clear();
			CB_BaudRate.Items.AddRange( new RadComboBoxItem[]
			{
				new RadComboBoxItem(){ Name = "9600", Text="9600" },
				new RadComboBoxItem(){ Name = "19200", Text="19200" },
				new RadComboBoxItem(){ Name = "38400", Text="38400" }
			});
		}
		protected void SelectLastBaudRate()
		{
			var baudRate = Settings.Default.LastBaudRate;
			// Selecting an item raises CB_BaudRate_SelectedIndexChanged, which sets BaudRate.
			CB_BaudRate.SelectedItem = CB_BaudRate.Items[ baudRate ];
		}
		private void CB_BaudRate_SelectedIndexChanged( object sender, EventArgs e )
		{
			var selectedItem = ((RadComboBox)sender).SelectedItem;
			if ( selectedItem != null )
			{
				// The combo Text is used; for these items it equals the Name, e.g. "19200".
				this.BaudRate = ((RadComboBox)sender).Text;
				currentConfigurationValueCollection = null;
				SaveSettings( );
			}
		}

		[Browsable(false)]
		public IProtocol Protocol
		{
			get
			{
				if ( this.Inverter != null )
				{
					// Recomputed on every read: with an Inverter set, the best protocol for it is
					// chosen, otherwise the generic one for the interface.
					currentProtocol = Context.Get<IProtocolManager>( ).FindBestProtocol( Interface, Inverter );
				}
				else
				{
					currentProtocol = Context.Get<IProtocolManager>( ).FindGenericProtocol( Interface );
				}
				return currentProtocol;
			}
		}
		[Browsable( false )]
		public ConfigurationValueCollection ConfigurationValueCollection
		{
			get
			{
				// Built on first read and then reused until the baud rate changes.
				if ( currentConfigurationValueCollection == null )
				{
					currentConfigurationValueCollection = new ConfigurationValueCollection
					{
						{ "RS232_BaudRate", BaudRate }
					};
				}
				return currentConfigurationValueCollection;
			}
		}
		#endregion Properties


		private void ConnectionControl_Validated( object sender, EventArgs e )
		{
		}

		private void ConnectionControl_Validating( object sender, CancelEventArgs e )
		{
			// Cancels validation while either combo box has no selection.
			if ( CB_Port.SelectedItem == null )
			{
				e.Cancel = true;
			}
			if ( CB_BaudRate.SelectedItem == null )
			{
				e.Cancel = true;
			}
		}

		public void SaveSettings()
		{
			if ( Port != null && BaudRate != null)
			{
				Settings.Default.LastPortId = Port.ID;
				Settings.Default.LastBaudRate = BaudRate;
				Settings.Default.Save( );
			}
		}
		public IInverter Inverter { get; set; }
	}
}
