// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// The one-line editors: a spin editor over NumericUpDown, a text box over TextBox, a date and
// time picker over DateTimePicker and a combo box over ComboBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	public enum RadDropDownStyle
	{
		DropDown,
		DropDownList,
	}
}

namespace Telerik.WinControls.Enumerations
{
	/// <summary>Stored only: items are kept in the order they are added.</summary>
	public enum SortStyle
	{
		None,
	}
}

namespace Telerik.WinControls.UI
{
	/// <summary>Stored only: the drop-down is not resizable.</summary>
	public enum SizingMode
	{
		None,
		RightBottom,
		UpDownAndRightBottom,
	}

	/// <summary>A NumericUpDown that takes text the user typed as its value on request.</summary>
	internal class SpinBox : NumericUpDown
	{
		private bool typed;

		public SpinBox()
		{
			foreach (Control child in this.Controls)
			{
				child.KeyPress += delegate { this.typed = true; };
			}
		}

		public void Commit()
		{
			if (this.typed || this.UserEdit)
			{
				this.typed = false;
				this.ValidateEditText();
			}
		}
	}

	/// <summary>
	/// A number editor with spin buttons, shown by a NumericUpDown. Typed text becomes the value
	/// when Value is read and before Leave is raised.
	/// </summary>
	public class RadSpinEditor : RadHostControl
	{
		public RadSpinEditor()
			: base(new SpinBox(), true)
		{
			this.SpinBox.ValueChanged += delegate { this.OnValueChanged(EventArgs.Empty); };
		}

		public event EventHandler ValueChanged;

		private SpinBox SpinBox
		{
			get { return (SpinBox)this.HostedControl; }
		}

		/// <summary>A value outside Minimum..Maximum is held to the nearer bound; a change raises ValueChanged.</summary>
		public decimal Value
		{
			get
			{
				this.SpinBox.Commit();
				return this.SpinBox.Value;
			}
			set { this.SpinBox.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, value)); }
		}

		/// <summary>Raising it above Value raises Value with it.</summary>
		public decimal Minimum
		{
			get { return this.SpinBox.Minimum; }
			set { this.SpinBox.Minimum = value; }
		}

		/// <summary>Lowering it below Value lowers Value with it.</summary>
		public decimal Maximum
		{
			get { return this.SpinBox.Maximum; }
			set { this.SpinBox.Maximum = value; }
		}

		public decimal Increment
		{
			get { return this.SpinBox.Increment; }
			set { this.SpinBox.Increment = value; }
		}

		public int DecimalPlaces
		{
			get { return this.SpinBox.DecimalPlaces; }
			set { this.SpinBox.DecimalPlaces = value; }
		}

		public bool ThousandsSeparator
		{
			get { return this.SpinBox.ThousandsSeparator; }
			set { this.SpinBox.ThousandsSeparator = value; }
		}

		public bool ShowBorder
		{
			get { return this.SpinBox.BorderStyle != BorderStyle.None; }
			set { this.SpinBox.BorderStyle = value ? BorderStyle.Fixed3D : BorderStyle.None; }
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = this.ValueChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			this.SpinBox.Commit();
			base.OnLeave(e);
		}
	}

	/// <summary>A one-line text editor, shown by a TextBox; Text and TextChanged are the text box's.</summary>
	public class RadTextBox : RadHostControl
	{
		public RadTextBox()
			: base(new TextBox(), true)
		{
		}

		public int MaxLength
		{
			get { return ((TextBox)this.HostedControl).MaxLength; }
			set { ((TextBox)this.HostedControl).MaxLength = value; }
		}
	}

	/// <summary>The element of a date and time picker; the calendar size is stored only.</summary>
	public class RadDateTimePickerElement : RadItem
	{
		public Size CalendarSize { get; set; }
	}

	/// <summary>A date and time editor, shown by a DateTimePicker.</summary>
	public class RadDateTimePicker : RadHostControl
	{
		private readonly RadDateTimePickerElement dateTimePickerElement = new RadDateTimePickerElement();

		public RadDateTimePicker()
			: base(new DateTimePicker(), true)
		{
			this.Picker.ValueChanged += delegate { this.OnValueChanged(EventArgs.Empty); };
		}

		public event EventHandler ValueChanged;

		private DateTimePicker Picker
		{
			get { return (DateTimePicker)this.HostedControl; }
		}

		public DateTime Value
		{
			get { return this.Picker.Value; }
			set { this.Picker.Value = value; }
		}

		public DateTimePickerFormat Format
		{
			get { return this.Picker.Format; }
			set { this.Picker.Format = value; }
		}

		public bool ShowUpDown
		{
			get { return this.Picker.ShowUpDown; }
			set { this.Picker.ShowUpDown = value; }
		}

		public RadDateTimePickerElement DateTimePickerElement
		{
			get { return this.dateTimePickerElement; }
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = this.ValueChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}

	/// <summary>An entry of a RadComboBox; the combo box shows its Text.</summary>
	public class RadComboBoxItem : RadItem
	{
		public RadComboBoxItem()
		{
		}

		public RadComboBoxItem(string text)
		{
			this.Text = text;
		}

		public override string ToString()
		{
			return this.Text;
		}
	}

	/// <summary>The items of a combo box; the string indexer finds an item by its Name (null when there is none).</summary>
	public class RadComboBoxItemCollection : RadItemCollection
	{
		public RadItem this[string name]
		{
			get
			{
				foreach (RadItem item in this)
				{
					if (item.Name == name)
					{
						return item;
					}
				}
				return null;
			}
		}
	}

	/// <summary>
	/// A drop-down list of items, shown by a ComboBox that holds the same items. Setting SelectedItem
	/// or SelectedIndex raises SelectedIndexChanged; Text is the selected item's text.
	/// </summary>
	public class RadComboBox : RadHostControl
	{
		private readonly RadComboBoxItemCollection items = new RadComboBoxItemCollection();

		public RadComboBox()
			: base(new ComboBox(), true)
		{
			this.ComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			this.ComboBox.SelectedIndexChanged += delegate { this.OnSelectedIndexChanged(EventArgs.Empty); };
			this.items.ItemsChanged += this.Items_ItemsChanged;
		}

		public event EventHandler SelectedIndexChanged;

		private ComboBox ComboBox
		{
			get { return (ComboBox)this.HostedControl; }
		}

		public RadComboBoxItemCollection Items
		{
			get { return this.items; }
		}

		/// <summary>The selected item, or null.</summary>
		public RadItem SelectedItem
		{
			get { return this.ComboBox.SelectedItem as RadItem; }
			set { this.ComboBox.SelectedIndex = value == null ? -1 : this.items.IndexOf(value); }
		}

		public int SelectedIndex
		{
			get { return this.ComboBox.SelectedIndex; }
			set { this.ComboBox.SelectedIndex = value; }
		}

		public override string Text
		{
			get
			{
				RadItem item = this.SelectedItem;
				return item != null ? item.Text : base.Text;
			}
			set { base.Text = value; }
		}

		public RadDropDownStyle DropDownStyle
		{
			get { return this.ComboBox.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
			set { this.ComboBox.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		/// <summary>Stored only.</summary>
		public AutoCompleteMode AutoCompleteMode { get; set; }

		/// <summary>Stored only.</summary>
		public Enumerations.SortStyle Sorted { get; set; }

		/// <summary>Stored only.</summary>
		public bool DblClickRotate { get; set; }

		/// <summary>Stored only.</summary>
		public SizingMode DropDownSizingMode { get; set; }

		/// <summary>Stored only.</summary>
		public Size DropDownMinSize { get; set; }

		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			EventHandler handler = this.SelectedIndexChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>Keeps the combo box's list equal to Items.</summary>
		private void Items_ItemsChanged(RadItemCollection changed, RadItem target, ItemsChangeOperation operation)
		{
			ComboBox.ObjectCollection list = this.ComboBox.Items;
			switch (operation)
			{
				case ItemsChangeOperation.InsertedAt:
					list.Insert(this.items.IndexOf(target), target);
					break;
				case ItemsChangeOperation.Removed:
					list.Remove(target);
					break;
				default:
					list.Clear();
					foreach (RadItem item in this.items)
					{
						list.Add(item);
					}
					break;
			}
		}
	}
}
