// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Themes are stored and ignored: registration keeps the names, the theme designer opens nothing.
// The design-time attributes and types are plain markers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	public enum ThemeStorageType
	{
		Resource,
		Assembly,
	}

	public static class ThemeResolutionService
	{
		private static readonly List<string> registered = new List<string>();

		/// <summary>Remembers the theme's location; no theme is loaded or applied.</summary>
		public static void RegisterThemeFromStorage(ThemeStorageType storageType, string location)
		{
			lock (registered)
			{
				registered.Add(location);
			}
		}
	}
}

namespace Telerik.WinControls.Themes.Design
{
	/// <summary>A control shown in the theme designer, with the element tree that the designer edits.</summary>
	public partial class ThemeDesignedControl
	{
		public ThemeDesignedControl(Control control, RadElement themeElement)
		{
			this.Control = control;
			this.ThemeElement = themeElement;
		}

		public Control Control { get; private set; }

		public RadElement ThemeElement { get; private set; }
	}

	public partial class ThemeDesignedControlList : Collection<ThemeDesignedControl>
	{
	}

	/// <summary>Describes a control for the theme designer.</summary>
	public abstract partial class RadControlDesignTimeData
	{
		protected RadControlDesignTimeData()
		{
		}

		protected RadControlDesignTimeData(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public abstract ThemeDesignedControlList GetThemeDesignedControls(Control previewSurface);
	}

	public interface IThemeBuilder
	{
		void InitializeThemeDesignerForControl(RadControl control);

		DialogResult ShowDialog();
	}

	public static class ThemeDesignerService
	{
		/// <summary>There is no theme designer: the returned builder shows nothing.</summary>
		public static IThemeBuilder CreateDesignerInstance()
		{
			return new NoThemeBuilder();
		}

		private class NoThemeBuilder : IThemeBuilder
		{
			public void InitializeThemeDesignerForControl(RadControl control)
			{
			}

			public DialogResult ShowDialog()
			{
				return DialogResult.Cancel;
			}
		}
	}
}

namespace Telerik.WinControls.Themes.Design
{
	/// <summary>Names the design-time data of a control for the theme designer.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class RadThemeDesignerDataAttribute : Attribute
	{
		public RadThemeDesignerDataAttribute(Type designTimeDataType)
		{
			this.DesignTimeDataType = designTimeDataType;
		}

		public Type DesignTimeDataType { get; private set; }
	}
}

namespace Telerik.WinControls.Design
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class RadToolboxItemAttribute : Attribute
	{
		public RadToolboxItemAttribute(bool toolboxItem)
		{
			this.ToolboxItem = toolboxItem;
		}

		public bool ToolboxItem { get; private set; }
	}

	/// <summary>Converts images for the property grid as the framework's image converter does.</summary>
	public partial class ImageTypeConverter : ImageConverter
	{
	}

	/// <summary>Edits images in the property grid as the framework's image editor does.</summary>
	public partial class RadImageTypeEditor : UITypeEditor
	{
	}
}
