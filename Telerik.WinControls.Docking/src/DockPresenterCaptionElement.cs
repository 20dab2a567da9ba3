/*
 * Builds a dock presenter's caption bar from a background fill, a border and a CaptionLayout that
 * holds the left-aligned title text and the right-aligned close, pin and drop-down buttons. The
 * IsPinned and Activated values live in two registered properties, and each change is pushed down
 * to the background and both caption buttons. Guard flags make a direct SetValue of either
 * property throw, so they change only through SetPinnedStateSafe and the Activate/Deactivate pair.
 * Button clicks and double-clicks go through presenterElement.LayoutList to the docking manager as
 * state changes or floating, and every such handler does nothing when the presenter or its layout
 * list is null.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;
using System.Drawing;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.Docking
{
	/// <summary>Represents the caption of a dock presenter with its title text and caption buttons.</summary>
	public class DockPresenterCaptionElement : RadItem
	{
		#region [Properties]

		/// <summary>Gets the RadProperty for the IsPinned value.</summary>
		public static RadProperty PinnedProperty;

		/// <summary>Gets the RadProperty for the Activated value.</summary>
		public static RadProperty ActivatedProperty;

		#endregion

		#region [Constructors]

		/// <summary>Registers the IsPinned and Activated properties.</summary>
		static DockPresenterCaptionElement()
		{
			// IsPinned defaults to true and Activated to false, so a new caption starts pinned and
			// inactive.
			PinnedProperty = RadProperty.Register("IsPinned", typeof(bool), typeof(DockPresenterCaptionElement),
				new RadElementPropertyMetadata(true, ElementPropertyOptions.AffectsDisplay));
			ActivatedProperty = RadProperty.Register("Activated", typeof(bool), typeof(DockPresenterCaptionElement),
				new RadElementPropertyMetadata(false, ElementPropertyOptions.AffectsDisplay));
		}


		/// <summary>Creates a new DockPresenterCaptionElement in the AutoSizeMode set to WrapAroundChildren</summary>
		public DockPresenterCaptionElement()
		{
			this.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
		}


		/// <summary>Initializes a new instance of the DockPresenterCaptionElement class.</summary>
		public DockPresenterCaptionElement(DockPresenterElement presenterElement)
		{
			// This constructor leaves AutoSizeMode at its default. Event handlers below do nothing
			// when presenterElement is null, as with the parameterless constructor.
			this.presenterElement = presenterElement;
		}
		#endregion

		/// <summary>Creates all the child elements of the DockPresenterCaptionElement class</summary>
		protected override void CreateChildElements()
		{
			base.CreateChildElements();

			this.background = new FillPrimitive();
			this.background.AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
			this.background.Class = "DockPresenterCaptionFill";			
			this.Children.Add(this.background);

			this.border = new BorderPrimitive();
			this.border.Class = "DockPresenterCaptionBorder";
			this.Children.Add(this.border);

			// The text and the three buttons go into the CaptionLayout, which stretches the
			// left-aligned text over the width that the right-aligned buttons leave.
			this.layoutPanel = new CaptionLayout();
			this.layoutPanel.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
			this.Children.Add(this.layoutPanel);

			this.text = new TextPrimitive();
			this.text.Text = Text;
			this.text.Alignment = ContentAlignment.MiddleLeft;
			this.text.Class = "DockPresenterCaptionText";
			this.layoutPanel.Children.Add(this.text);

			this.closeButton = new CaptionButton(CaptionButton.ButtonType.Close);
			this.closeButton.Alignment = ContentAlignment.MiddleRight;
			this.closeButton.Margin = new Padding(0, 0, 4, 0);
			this.closeButton.Class = "DockPresenterCaptionButtonClose";
			this.closeButton.ClickMode = ClickMode.Press;
			this.closeButton.Click += new EventHandler(closeButton_Click);
			this.layoutPanel.Children.Add(this.closeButton);

			this.pinButton = new CaptionButton(CaptionButton.ButtonType.AutoHide);
			this.pinButton.Alignment = ContentAlignment.MiddleRight;
			this.pinButton.Class = "DockPresenterCaptionButtonPin";
			this.pinButton.ClickMode = ClickMode.Press;
			this.pinButton.Click += new EventHandler(pinButton_Click);
			this.layoutPanel.Children.Add(this.pinButton);


			this.dropDownButton = new RadDropDownButtonElement();
			this.dropDownButton.Alignment = ContentAlignment.MiddleRight;
			this.dropDownButton.Margin = new Padding(0, 0, 4, 0);
			this.dropDownButton.ImageAlignment = ContentAlignment.MiddleRight;
			this.dropDownButton.ShowArrow = true;
			this.dropDownButton.Class = "DockPresenterCaptionDropDown";
			this.dropDownButton.DisplayStyle = DisplayStyle.Image;
			this.dropDownButton.Text = "";

			// The menu opens on mouse down, not through the button's Click event.
			this.dropDownButton.MouseDown += new System.Windows.Forms.MouseEventHandler(dropDownButton_MouseDown);
			this.layoutPanel.Children.Add(this.dropDownButton);
		}

		/// <summary>
		/// Shows a context menu just below the drop-down button. A DockWindow's own DockContextMenu
		/// is reused, while any other active element gets a new DockContextMenu on each press.
		/// </summary>
		void dropDownButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.presenterElement == null || this.presenterElement.LayoutList == null)
				return;
			if (this.presenterElement.LayoutList.ActiveElement is DockWindow)
			{
				DockWindow dw = this.presenterElement.LayoutList.ActiveElement as DockWindow;
				dw.DockContextMenu.Show(this.dropDownButton, 0, RadDirection.Down);
			}
			else
			{
				DockContextMenu dockContextMenu = new DockContextMenu(this.presenterElement.LayoutList.ActiveElement);
				dockContextMenu.Show(this.dropDownButton, 0, RadDirection.Down);
			}
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Only a right-button release opens the menu, at the mouse position converted to
			// screen coordinates; the menu is chosen as in dropDownButton_MouseDown.
			if (this.presenterElement != null && this.presenterElement.LayoutList != null && e.Button == MouseButtons.Right)
			{
				if (this.presenterElement.LayoutList.ActiveElement is DockWindow)
				{
					DockWindow dw = this.presenterElement.LayoutList.ActiveElement as DockWindow;
					dw.DockContextMenu.Show(this.PointToScreen(e.Location));
				}
				else
				{

					DockContextMenu dockContextMenu = new DockContextMenu(this.presenterElement.LayoutList.ActiveElement);
					dockContextMenu.Show(this.PointToScreen(e.Location));
				}
			}
		}

		public override void PerformLayoutCore(RadElement affectedElement)
		{
			base.PerformLayoutCore(affectedElement);

			// Runs after the base layout: the panel gets the full caption width less the border's
			// horizontal width, and its own preferred height less the border's vertical width,
			// e.g. width 200 and HorizontalWidth 2 give 198.
			Size maxSize = this.layoutPanel.GetPreferredSize(this.Size);

			this.layoutPanel.Size = new Size(this.Size.Width - (int)this.border.HorizontalWidth, maxSize.Height - (int)border.VerticalWidth);
		}

		protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == PinnedProperty)
			{
				// This flag is true except inside SetPinnedStateSafe, so any other SetValue of
				// IsPinned on this element ends in this exception.
				if (this.protectPinnedProperty)
				{
					throw new System.InvalidOperationException("The property IsPinned cannot be set directly");
				}
				// The buttons get the value through their IsPinned setter, which also calls
				// ResetIcon; the background only stores it as a property value.
				this.background.SetValue(PinnedProperty, e.NewValue);
				this.closeButton.IsPinned = (bool)e.NewValue;
				this.pinButton.IsPinned = (bool)e.NewValue;
			}
			else if (e.Property == ActivatedProperty)
			{
				// Only SetActiveStateSafe, reached through Activate, Deactivate or EnsureVisible,
				// lowers this guard.
				if (this.protectActivatedProperty)
				{
					throw new System.InvalidOperationException("The property Activated can be set only by methods Activate() and Deactivate()");
				}
				this.background.SetValue(ActivatedProperty, e.NewValue);
				// Setting Activated on each button raises that button's OnPropertyChanged, which
				// picks the active or inactive glyph.
				this.closeButton.SetValue(ActivatedProperty, e.NewValue);
				this.pinButton.SetValue(ActivatedProperty, e.NewValue);
			}
		}

		// STATE HANDLING #################################################### //

		protected virtual void ChangeState(DockState state)
		{
			// Raises the manager's docking-state change with the requested state, the active
			// element's current DockState and the layout list; nothing happens without a presenter
			// or layout list.
			if (this.presenterElement != null && this.presenterElement.LayoutList != null)
			{
				DockingChangedEventArgs dockingChangedEventArgs = new DockingChangedEventArgs(state, presenterElement.LayoutList.ActiveElement.DockState, presenterElement.LayoutList);
				(this.presenterElement.LayoutList.DockManager as DockingManager).CallDockingStateChanged(this.presenterElement.LayoutList, dockingChangedEventArgs);
			}
		}
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			// A double-click floats the layout list only when the caption is pinned, floating is
			// allowed and a docking site exists.
			if (IsPinned)
			{
				if (this.presenterElement != null && this.presenterElement.LayoutList != null && this.presenterElement.LayoutList.DockManager.AllowFloating && this.presenterElement.LayoutList.DockingSite != null)
					this.presenterElement.LayoutList.DockingSite.Float(presenterElement.LayoutList);
			}
		}
		internal void pinButton_Click(object sender, System.EventArgs e)
		{
			if (presenterElement == null || presenterElement.LayoutList == null)
				return;
			// Pinned goes to AutoHide and unpinned goes back to Docked, each only if the manager
			// allows it. The state change is raised before the pinned flag flips, so its handlers
			// still see the old IsPinned.
			if (IsPinned) // autohide
			{
				if (presenterElement.LayoutList.DockManager.AllowHiding)
				{
					this.ChangeState(DockState.AutoHide);
					this.SetPinnedStateSafe(false);
				}
			}
			else // dock
			{
				if (presenterElement.LayoutList.DockManager.AllowDocking)
				{
					this.ChangeState(DockState.Docked);
					this.SetPinnedStateSafe(true);
				}
			}
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			// Requests Hidden without checking any Allow flag of the manager.
			this.ChangeState(DockState.Hidden);
		}

		// PINNED STATE HANDLING ############################################### //

		/// <summary>Returns true if pinned.</summary>
		public bool IsPinned
		{
			get
			{
				return (bool)this.GetValue(PinnedProperty);
			}
		}

		internal void SetPinnedStateSafe(bool pinned)
		{
			// Lowers the guard only for this one SetValue so that OnPropertyChanged accepts the
			// change, then raises it again.
			this.protectPinnedProperty = false;
			this.SetValue(PinnedProperty, pinned);
			this.protectPinnedProperty = true;
		}

		// ACTIVE STATE HANDLING ############################################### //
		public bool IsActivated
		{
			get
			{
				return (bool)this.GetValue(ActivatedProperty);
			}
		}

		public void Activate()
		{
			this.SetActiveStateSafe(true);
		}

		public void Deactivate()
		{
			this.SetActiveStateSafe(false);
		}

		private void SetActiveStateSafe(bool active)
		{
			this.protectActivatedProperty = false;
			this.SetValue(ActivatedProperty, active);
			this.protectActivatedProperty = true;
		}


		/// <summary>
		/// The WinForms parent of the control hosting this element tree, or null when no control is
		/// attached.
		/// </summary>
		protected System.Windows.Forms.Control ParentControl
		{
			get
			{
				if (this.ElementTree.Control != null)
				{
					return this.ElementTree.Control.Parent;
				}
				return null;
			}
		}

		protected IDockable ParentDockable
		{
			get
			{
				// Null when that parent does not implement IDockable.
				return this.ParentControl as IDockable;
			}
		}

		/// <summary>Gets or sets the visibility of the close button.</summary>
		internal bool CloseButtonVisible
		{
			get
			{
				return this.closeButton.Visibility == ElementVisibility.Visible;
			}

			set
			{
				if (value)
				{
					this.closeButton.Visibility = ElementVisibility.Visible;
				}
				else
				{
					// Collapsed, so CaptionLayout gives the button no bounds and does not step its
					// offset for it.
					this.closeButton.Visibility = ElementVisibility.Collapsed;
				}
			}
		}

		/// <summary>Gets or sets the visibility of the hide button</summary>
		internal bool HideButtonVisible
		{
			get
			{
				return this.pinButton.Visibility == ElementVisibility.Visible;
			}

			set
			{
				if (value)
				{
					this.pinButton.Visibility = ElementVisibility.Visible;
				}
				else
				{
					this.pinButton.Visibility = ElementVisibility.Collapsed;
				}
			}
		}

		/// <summary>Gets or sets the visibility of the drop down button</summary>
		internal bool DropDownButtonVisible
		{
			get
			{
				return this.dropDownButton.Visibility == ElementVisibility.Visible;
			}

			set
			{
				if (value)
				{
					this.dropDownButton.Visibility = ElementVisibility.Visible;
				}
				else
				{
					// Hidden rather than Collapsed: CaptionLayout still places the drop-down
					// button, so it keeps its place in the row while invisible.
					this.dropDownButton.Visibility = ElementVisibility.Hidden;
				}
			}
		}

		/// <summary>Gets or sets the text associated with this DockPresenterCaptionElement.</summary>
		public override string Text
		{
			get
			{
				// Until CreateChildElements has built the text primitive, reads return an empty
				// string and writes are dropped.
				if (this.text != null)
					return this.text.Text;
				else
					return "";
			}
			set
			{
				if (this.text != null)
					this.text.Text = value;
			}
		}

		/// <summary>Gets or sets the IDockable element of this DockPresenterCaptionElement</summary>
		public IDockable Element
		{
			get
			{
				return this.element;
			}
			set
			{
				this.element = value;
			}
		}

		/// <summary>Activates the DockPresenterCaptionElement</summary>
		public void EnsureVisible()
		{
			this.Activate();
		}

		// FIELDS ############################################################## //

		private FillPrimitive background;
		private BorderPrimitive border;
		private CaptionLayout layoutPanel;
		private TextPrimitive text;

		private CaptionButton closeButton;
		private CaptionButton pinButton;
		private RadDropDownButtonElement dropDownButton;

		private IDockable element;
		private DockPresenterElement presenterElement;

		/// <summary>
		/// Both guards start raised, so the registered properties can change only through the Safe
		/// setters.
		/// </summary>
		private bool protectPinnedProperty = true;
		private bool protectActivatedProperty = true;
	}
}
