/*
 * A drop-down list editor for one inverter setting. It offers only the setting's options that have
 * a matching view option and whose read profile the security manager grants. It stays in sync both
 * ways. Inverter SettingChanged events select the matching item while IsUpdating is set. A user
 * selection marks the editor changed with a green background, raises EditorValueChanged and, when
 * AutoUpdate is on, sends the value at once. Otherwise UpdateInverter sends it later.
 */
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
	/// <summary>
	/// Combo box like component for selecting option value of source settings.
	/// </summary>
	public class ListEditor : RadComboBox, IEditorControl, IInverterSettingEditorControl, IXmlDeserializable
	{
		public event EventHandler EditorValueChanged;
		public event EventHandler<EditorEventArgs> EditorDoubleClicked;

		public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
		{
			if (EditorDoubleClicked != null)
				EditorDoubleClicked(this, new EditorEventArgs());
		}

		#region Properties

		public IInverter Inverter { get; set; }
		public InverterSetting Setting { get; set; }
		public ViewEditor ViewEditor { get; protected set; }

		/// <summary>
		/// Set through HasChanged so the background colour always follows the flag.
		/// </summary>
		private bool hasChanged = false;

		public bool HasChanged
		{
			get { return hasChanged; }
			protected set
			{
				hasChanged = value;
				BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
			}
		}

		public bool IsUpdating { get; set; }
		public bool AutoUpdate { get; set; }

		#endregion

		public ListEditor()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
		{
			DropDownStyle = RadDropDownStyle.DropDownList;

			Inverter = inverter;
			Setting = setting;
			ViewEditor = viewEditor;

			// Options that are skipped here make Items shorter than Setting.Options, so the
			// current value may match no item.
			foreach (InverterSettingOption option in Setting.Options)
			{
				ViewItemOption viewOption = ViewEditor.Options.FindByID(option.ID);
				if (viewOption != null) // Tutte le opzioni del settings devono avere corrispondenza col l'editor
					if (Context.Get<ISecurityManager>().IsProfileGranted(option.RequiredProfileRead))
					{
						RadComboBoxItem comboItem = new RadComboBoxItem()
						{
							Text = viewOption.Resources.GetTextByCurrentCulture(),
							Tag = option
						};
						Items.Add(comboItem);
					}
			}

			SelectedIndexChanged += OnSelectedIndexChanged;

			if (Inverter != null)
			{
				Inverter.SettingChanged += OnSettingChanged;
				// The local copy makes the Disposed handler unsubscribe from the inverter hooked
				// here, even if Inverter is reassigned later.
				IInverter subscribedInverter = Inverter;
				Disposed += delegate { subscribedInverter.SettingChanged -= OnSettingChanged; };
				// The starting value is loaded with setChanged false, so it is not marked as an
				// edit.
				object value = Inverter.GetSettingValueValue(Setting.ID);
				if (value != null)
					SetEditorValue(value, false);
			}
		}

		protected virtual void SendUpdatedValue()
		{
			if (hasChanged && AutoUpdate)
				Inverter.UpdateSetting(Setting.ID, GetEditorValue(), true);
		}

		public virtual void SetEnabled(bool enabled)
		{
			Enabled = enabled;
		}

		#region Accessors

		public void SetEditorValue(object value, bool setChanged)
		{
			bool found = false;
			if (value != null)
			{
				// IsUpdating makes OnSelectedIndexChanged ignore the selection made below, so a
				// value coming from the inverter is not sent back to it.
				IsUpdating = true;
				HasChanged = setChanged;

				InverterSettingOption option;

				foreach (RadComboBoxItem item in Items)
				{
					option = (InverterSettingOption)item.Tag;
					if (option.IsValueEqual(value))
					{
						SelectedItem = item;
						found = true;
						break;
					}
				}

				// A value that matches no visible option clears the selection, for example when
				// that option's profile is not granted.
				if (!found)
					SelectedItem = null;

				IsUpdating = false;
			}
			else
				BackColor = Color.Red;
		}

		public object GetEditorValue()
		{
			// This needs a selected item; with none, item is null and reading Tag throws.
			RadComboBoxItem item = (RadComboBoxItem)SelectedItem;
			InverterSettingOption option = (InverterSettingOption)item.Tag;

			return option.GetValue(Setting.DataType);
		}

		public string CommandInfo
		{
			get;
			set;
		}


		#endregion

		#region Event Handlers

		delegate void SetValueDelegate(object value, bool setChanged);

		protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
		{
			if (e.Setting.IsIDEqual(Setting.ID))
			{
				// SettingChanged may be raised off the UI thread, so Invoke runs SetEditorValue on
				// the control's thread and waits for it.
				if (InvokeRequired)
				{
					SetValueDelegate d = new SetValueDelegate(SetEditorValue);
					Invoke(d, e.NewValue, e.SetChanged);
				}
				else
					SetEditorValue(e.NewValue, e.SetChanged);
			}
		}

		protected virtual void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!IsUpdating)
			{
				HasChanged = true;
				if (EditorValueChanged != null)
					EditorValueChanged(this, EventArgs.Empty);

				SendUpdatedValue();
			}
		}

		/// <summary>
		/// Aggiorna il valore base di questo editor verso l'inverter.
		/// </summary>
		public virtual void UpdateInverter()
		{
			// Unlike SendUpdatedValue, this ignores AutoUpdate and calls the two-argument
			// UpdateSetting.
			if (Inverter != null && HasChanged)
				Inverter.UpdateSetting(Setting.ID, GetEditorValue());
		}

		#endregion

		#region IXmlDeserializable Members

		public virtual bool Deserialize(XmlNode node)
		{
			if (node != null)
			{
				// Any non-null node returns true, whatever the "properties" child contains.
				XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));

				return true;
			}

			return false;
		}

		#endregion
	}
}
