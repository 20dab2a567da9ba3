/*
 * A button that writes one fixed value to an inverter setting each time it is clicked.
 * InitializeEditor stores the inverter, setting and view editor, sets the size and wires the click
 * and mouse handlers. Deserialize then reads the value (typed by the setting's data type), the
 * caption for the current culture and any property assignments from the XML node. It reads
 * Setting.DataType, so InitializeEditor must run first. While the mouse is held down the
 * background turns orange, and releasing it restores the colour last captured.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;
using DRANOVIK.DS3.Core.Globalization;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Windows
{
	public sealed class ButtonEditor : RadButton, IXmlDeserializable, IInverterSettingEditorControl
	{
		private Color DefaultBackGroundColor;

		public ButtonEditor()
			: base()
		{
			// Makes the Telerik theme style this control as a plain RadButton.
			this.ThemeClassName = "Telerik.WinControls.UI.RadButton";

			// User painting with double buffering limits flicker while the button repaints.
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
					 System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
					 System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		#region IEditorControl Members

		public event EventHandler EditorValueChanged;

		public event EventHandler<EditorEventArgs> EditorDoubleClicked;
		public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
		{
			if (EditorDoubleClicked != null)
			{
				EditorDoubleClicked(this, new EditorEventArgs());
			}
		}

		public IInverter Inverter
		{
			get;
			set;
		}

		public InverterSetting Setting
		{
			get;
			set;
		}

		public ViewEditor ViewEditor
		{
			get;
			protected set;
		}

		public bool HasChanged
		{
			get;
			protected set;
		}

		public bool IsUpdating
		{
			get;
			set;
		}

		public bool AutoUpdate { get; set; }

		private object Value
		{
			get;
			set;
		}

		public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
		{
			Inverter = inverter;
			Setting = setting;
			ViewEditor = viewEditor;

			this.Size = new System.Drawing.Size(150, 20);

			Click += OnClick;
			MouseDown += OnMouseDown;
			MouseUp += OnMouseUp;

			// The colour is captured here and again after the XML properties, so releasing the mouse
			// restores the configured background, not orange.
			DefaultBackGroundColor = this.BackColor;
		}

		public void SetEnabled(bool enabled)
		{
			// Disabling hides the button instead of greying it out.
			this.Visible = enabled;
		}
		public void SetEditorValue(object value, bool setChanged )
		{
		}

		public object GetEditorValue()
		{
			return null;
		}

		public string CommandInfo { get; set; }

		#endregion

		private void OnClick(object sender, EventArgs e)
		{
			// Until Deserialize assigns Value, a click sends null as the setting's value.
			if(Inverter!=null)
			{
				Inverter.UpdateSetting(Setting.ID, Value, true);
			}
		}

		private void OnMouseDown(object sender, EventArgs e)
		{
			this.BackColor = System.Drawing.Color.Orange;
		}

		private void OnMouseUp(object sender, EventArgs e)
		{
			this.BackColor = DefaultBackGroundColor;
		}

		#region IInverterSettingEditorControl Members

		public void UpdateInverter()
		{
		}

		#endregion

		#region IDeserializable Members

		public bool Deserialize(XmlNode node)
		{
			if (node != null)
			{
				// The value is parsed with the setting's data type, so Setting must already be
				// assigned.
				Value = XmlAttributeHelper.GetValue(node, Setting.DataType, "value");

				Text = ResourceCollection.GetTextByCurrentCulture(node, "text");
			
				XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
				DefaultBackGroundColor = this.BackColor;

				return true;
			}

			// With no node, nothing is changed and false tells the caller nothing was loaded.
			return false;
		}

		#endregion
	}
}
