/*
 * Saving walks a BinaryNode<LayoutList> tree through the XmlDockNode constructor, which recurses
 * into both children and wraps each window of a node's LayoutList in an XmlDockable. Loading calls
 * Deserialize on the root node. It builds a fresh node and LayoutList, parses the enum text
 * through ParseEnum, resolves each saved window through XmlDockable.Deserialize, and recurses into
 * the children. Windows that cannot be resolved are left out of the rebuilt list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// One node of a saved layout tree, shaped for XmlSerializer: the pane's orientation, state,
	/// hide position, size and active window, its windows, and its two children. Loading rebuilds
	/// the tree with the manager's existing windows, matched by ID; a saved window that the
	/// manager no longer has is created again from its type.
	/// </summary>
	public class XmlDockNode
	{
		[XmlAttribute("Orientation")]
		public string Orientation;

		[XmlAttribute("DockState")]
		public string DockState;

		[XmlAttribute("HidePosition")]
		public string HidePosition;

		[XmlAttribute("Width")]
		public int Width;

		[XmlAttribute("Height")]
		public int Height;

		[XmlAttribute("ActiveID")]
		public string ActiveID;

		[XmlElement("Dockable")]
		public List<XmlDockable> Dockables = new List<XmlDockable>();

		[XmlElement("Left")]
		public XmlDockNode Left;

		[XmlElement("Right")]
		public XmlDockNode Right;

		public XmlDockNode()
		{
		}

		/// <summary>
		/// The recursion makes the saved XML nest exactly as deep as the layout tree.
		/// </summary>
		public XmlDockNode(BinaryNode<LayoutList> node)
		{
			LayoutList list = node.Value;
			this.Orientation = list.Orientation.ToString();
			this.DockState = list.DockState.ToString();
			this.HidePosition = list.HidePosition.ToString();
			this.Width = list.PreferredDockSize.Width;
			this.Height = list.PreferredDockSize.Height;
			// With no active element, ActiveID stays null, and on load no window becomes active.
			if (list.ActiveElement != null)
			{
				this.ActiveID = list.ActiveElement.ID.ToString();
			}
			foreach (IDockable dockable in list)
			{
				this.Dockables.Add(new XmlDockable(dockable));
			}
			if (node.Left != null)
			{
				this.Left = new XmlDockNode(node.Left);
			}
			if (node.Right != null)
			{
				this.Right = new XmlDockNode(node.Right);
			}
		}

		/// <summary>Rebuilds the node and its children; windows come from the manager or, when missing, from their saved type.</summary>
		public BinaryNode<LayoutList> Deserialize(DockingManager manager, IDesignerHost host)
		{
			BinaryNode<LayoutList> node = new BinaryNode<LayoutList>();
			LayoutList list = new LayoutList();
			node.Value = list;
			// Missing or unreadable text falls back to Horizontal, DockState.Default and
			// DockPosition.Default, so a hand-edited file still loads.
			list.Orientation = ParseEnum(this.Orientation, System.Windows.Forms.Orientation.Horizontal);
			list.DockState = ParseEnum(this.DockState, Docking.DockState.Default);
			list.HidePosition = ParseEnum(this.HidePosition, DockPosition.Default);
			// The node's size is restored as saved, even when it is zero. XmlDockable, by
			// contrast, applies only positive sizes.
			list.PreferredDockSize = new Size(this.Width, this.Height);

			foreach (XmlDockable saved in this.Dockables)
			{
				IDockable dockable = saved.Deserialize(manager, host);
				// A window whose ID cannot be parsed or found or created comes back as null and is
				// skipped. The rebuilt list can therefore be shorter than the saved one, and if
				// the skipped window was the active one, no active element is set.
				if (dockable != null)
				{
					list.Add(dockable);
					// Both values are Guid.ToString text when written by these constructors, so
					// plain string equality pairs them.
					if (saved.ID == this.ActiveID)
					{
						list.ActiveElement = dockable;
					}
				}
			}

			if (this.Left != null)
			{
				node.Left = this.Left.Deserialize(manager, host);
			}
			if (this.Right != null)
			{
				node.Right = this.Right.Deserialize(manager, host);
			}
			return node;
		}

		internal static T ParseEnum<T>(string value, T fallback) where T : struct
		{
			T result;
			// Enum.TryParse also accepts numeric text. For example, ParseEnum("Vertical",
			// Horizontal) gives Vertical, while ParseEnum(null, Horizontal) gives Horizontal.
			if (!string.IsNullOrEmpty(value) && Enum.TryParse<T>(value, out result))
			{
				return result;
			}
			return fallback;
		}
	}

	/// <summary>A saved window: its ID, type, caption, state, position and sizes.</summary>
	public class XmlDockable
	{
		[XmlAttribute("ID")]
		public string ID;

		[XmlAttribute("Type")]
		public string Type;

		[XmlAttribute("Assembly")]
		public string Assembly;

		[XmlAttribute("Text")]
		public string Text;

		[XmlAttribute("DockState")]
		public string DockState;

		[XmlAttribute("DockPosition")]
		public string DockPosition;

		[XmlAttribute("Width")]
		public int Width;

		[XmlAttribute("Height")]
		public int Height;

		[XmlAttribute("FloatWidth")]
		public int FloatWidth;

		[XmlAttribute("FloatHeight")]
		public int FloatHeight;

		public XmlDockable()
		{
		}

		public XmlDockable(IDockable dockable)
		{
			// The Guid is stored as text so that Deserialize can read it back with Guid.TryParse.
			this.ID = dockable.ID.ToString();
			this.Type = dockable.GetType().FullName;
			// The assembly's full name is kept beside the type name so that CreateDockable can
			// build an assembly-qualified name.
			this.Assembly = dockable.GetType().Assembly.FullName;
			this.Text = dockable.Text;
			this.DockState = dockable.DockState.ToString();
			this.DockPosition = dockable.DockPosition.ToString();
			this.Width = dockable.PreferredDockSize.Width;
			this.Height = dockable.PreferredDockSize.Height;
			this.FloatWidth = dockable.PreferredFloatSize.Width;
			this.FloatHeight = dockable.PreferredFloatSize.Height;
		}

		/// <summary>The manager's window with the saved ID (or a new one of the saved type), given the saved state, position and sizes.</summary>
		public IDockable Deserialize(DockingManager manager, IDesignerHost host)
		{
			Guid id;
			if (!Guid.TryParse(this.ID, out id))
			{
				return null;
			}
			// An existing window is reused first, so the loaded layout holds the manager's own
			// instances. A new window is created only when none has this ID.
			IDockable dockable = FindDockable(manager, id) ?? this.CreateDockable(host, id);
			if (dockable == null)
			{
				return null;
			}
			ISupportDockingInternal support = dockable as ISupportDockingInternal;
			if (support != null)
			{
				// State is set only on windows implementing ISupportDockingInternal. Unreadable
				// text falls back to Docked here, not to Default.
				support.SetState(XmlDockNode.ParseEnum(this.DockState, Docking.DockState.Docked));
			}
			dockable.DockPosition = XmlDockNode.ParseEnum(this.DockPosition, Docking.DockPosition.Default);
			// A zero or negative size keeps the window's current preferred size. For example,
			// Width 200 with Height 0 changes nothing.
			if (this.Width > 0 && this.Height > 0)
			{
				dockable.PreferredDockSize = new Size(this.Width, this.Height);
			}
			if (this.FloatWidth > 0 && this.FloatHeight > 0)
			{
				dockable.PreferredFloatSize = new Size(this.FloatWidth, this.FloatHeight);
			}
			return dockable;
		}

		/// <summary>Looks in the primary site's windows, then among the auto-hidden ones.</summary>
		private static IDockable FindDockable(DockingManager manager, Guid id)
		{
			// The primary site is searched first, so it wins if the same ID were also auto-hidden.
			foreach (IDockable dockable in manager.PrimarySite.ManagedDockables)
			{
				if (dockable.ID == id)
				{
					return dockable;
				}
			}
			Control[] autoHidden = manager.AutoHideDockables;
			if (autoHidden != null)
			{
				foreach (Control control in autoHidden)
				{
					IDockable dockable = control as IDockable;
					if (dockable != null && dockable.ID == id)
					{
						return dockable;
					}
				}
			}
			return null;
		}

		private IDockable CreateDockable(IDesignerHost host, Guid id)
		{
			// Passing false makes an unknown type yield null instead of throwing. The checks then
			// admit only concrete IDockable types that have a parameterless constructor.
			Type type = System.Type.GetType(this.Type + ", " + this.Assembly, false);
			if (type == null || type.IsAbstract || !typeof(IDockable).IsAssignableFrom(type) || type.GetConstructor(System.Type.EmptyTypes) == null)
			{
				return null;
			}
			// With a designer host, the window is created as a designer component. The saved ID is
			// then assigned so that the window matches ActiveID.
			IDockable dockable = host != null ? host.CreateComponent(type) as IDockable : Activator.CreateInstance(type) as IDockable;
			if (dockable != null)
			{
				dockable.ID = id;
				dockable.Text = this.Text;
			}
			return dockable;
		}
	}
}
