// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// Button controls: a push button over Button, and the toggle buttons (toggle button, check box,
// radio button) over CheckBox and RadioButton, with a three-state ToggleState.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.Enumerations
{
	public enum ToggleState
	{
		Off,
		On,
		Indeterminate,
	}
}

namespace Telerik.WinControls.UI
{
	public class StateChangedEventArgs : EventArgs
	{
		public StateChangedEventArgs(ToggleState toggleState)
		{
			this.ToggleState = toggleState;
		}

		public ToggleState ToggleState { get; private set; }
	}

	public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

	/// <summary>A push button, shown by a WinForms Button; a click on it raises Click.</summary>
	public class RadButton : RadHostControl
	{
		public RadButton()
			: this(new Button())
		{
		}

		internal RadButton(ButtonBase button)
			: base(button, false)
		{
		}

		internal ButtonBase Button
		{
			get { return (ButtonBase)this.HostedControl; }
		}

		protected override Size DefaultSize
		{
			get { return new Size(110, 24); }
		}

		/// <summary>Stored only: the button shows its image and its text when it has them.</summary>
		public DisplayStyle DisplayStyle { get; set; }

		public Image Image
		{
			get { return this.Button.Image; }
			set { this.Button.Image = value; }
		}

		public ContentAlignment ImageAlignment
		{
			get { return this.Button.ImageAlign; }
			set { this.Button.ImageAlign = value; }
		}

		public ContentAlignment TextAlignment
		{
			get { return this.Button.TextAlign; }
			set { this.Button.TextAlign = value; }
		}

		public TextImageRelation TextImageRelation
		{
			get { return this.Button.TextImageRelation; }
			set { this.Button.TextImageRelation = value; }
		}
	}

	/// <summary>
	/// A button that is On, Off or Indeterminate. A click turns it On, or Off when it is On; every
	/// change of ToggleState, by a click or by code, raises ToggleStateChanged.
	/// </summary>
	public class RadToggleButton : RadButton
	{
		private ToggleState toggleState;

		public RadToggleButton()
			: this(new CheckBox { Appearance = Appearance.Button, TextAlign = ContentAlignment.MiddleCenter })
		{
		}

		internal RadToggleButton(ButtonBase button)
			: base(button)
		{
			CheckBox checkBox = button as CheckBox;
			if (checkBox != null)
			{
				checkBox.AutoCheck = false;
				checkBox.ThreeState = true;
			}
			RadioButton radioButton = button as RadioButton;
			if (radioButton != null)
			{
				radioButton.AutoCheck = false;
			}
			button.Click += delegate { this.OnToggle(); };
		}

		public event StateChangedEventHandler ToggleStateChanged;

		public ToggleState ToggleState
		{
			get { return this.toggleState; }
			set
			{
				if (this.toggleState == value)
				{
					return;
				}
				this.toggleState = value;
				CheckBox checkBox = this.Button as CheckBox;
				if (checkBox != null)
				{
					checkBox.CheckState = value == ToggleState.On ? CheckState.Checked
						: value == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
				}
				RadioButton radioButton = this.Button as RadioButton;
				if (radioButton != null)
				{
					radioButton.Checked = value == ToggleState.On;
				}
				this.OnToggleStateChanged(new StateChangedEventArgs(value));
			}
		}

		/// <summary>True when ToggleState is On; setting it sets On or Off.</summary>
		public bool IsChecked
		{
			get { return this.toggleState == ToggleState.On; }
			set { this.ToggleState = value ? ToggleState.On : ToggleState.Off; }
		}

		public bool Checked
		{
			get { return this.IsChecked; }
			set { this.IsChecked = value; }
		}

		/// <summary>Widens the control to the width its text needs.</summary>
		internal void FitWidth()
		{
			int width = this.Button.GetPreferredSize(Size.Empty).Width + this.Width - this.ClientSize.Width;
			if (width > this.Width)
			{
				this.Width = width;
			}
		}

		/// <summary>What a click does.</summary>
		protected virtual void OnToggle()
		{
			this.ToggleState = this.toggleState == ToggleState.On ? ToggleState.Off : ToggleState.On;
		}

		protected virtual void OnToggleStateChanged(StateChangedEventArgs args)
		{
			StateChangedEventHandler handler = this.ToggleStateChanged;
			if (handler != null)
			{
				handler(this, args);
			}
		}
	}

	/// <summary>A check box; RadioCheckAlignment places the box. It widens to show its whole text.</summary>
	public class RadCheckBox : RadToggleButton
	{
		public RadCheckBox()
			: base(new CheckBox())
		{
		}

		protected override Size DefaultSize
		{
			get { return new Size(100, 18); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.FitWidth();
		}

		public ContentAlignment RadioCheckAlignment
		{
			get { return ((CheckBox)this.Button).CheckAlign; }
			set { ((CheckBox)this.Button).CheckAlign = value; }
		}
	}

	/// <summary>
	/// A radio button; a click turns it On and turns Off the other radio buttons of the same parent
	/// (first the others, then this one). Setting ToggleState by code leaves the others alone. It
	/// widens to show its whole text.
	/// </summary>
	public class RadRadioButton : RadToggleButton
	{
		public RadRadioButton()
			: base(new RadioButton())
		{
		}

		protected override Size DefaultSize
		{
			get { return new Size(100, 18); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.FitWidth();
		}

		public ContentAlignment RadioCheckAlignment
		{
			get { return ((RadioButton)this.Button).CheckAlign; }
			set { ((RadioButton)this.Button).CheckAlign = value; }
		}

		protected override void OnToggle()
		{
			if (this.ToggleState == ToggleState.On)
			{
				return;
			}
			if (this.Parent != null)
			{
				foreach (Control sibling in this.Parent.Controls)
				{
					RadRadioButton radioButton = sibling as RadRadioButton;
					if (radioButton != null && radioButton != this)
					{
						radioButton.ToggleState = ToggleState.Off;
					}
				}
			}
			this.ToggleState = ToggleState.On;
		}
	}
}
