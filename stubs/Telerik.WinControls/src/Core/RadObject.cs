// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// The property system: registered RadProperty keys, a per-object value store and change events.
using System;
using System.Collections.Generic;

namespace Telerik.WinControls
{
	/// <summary>What a change of a registered property affects.</summary>
	[Flags]
	public enum ElementPropertyOptions
	{
		None = 0,
		AffectsLayout = 1,
		AffectsDisplay = 2,
	}

	/// <summary>Default value and options of a registered property.</summary>
	public partial class RadElementPropertyMetadata
	{
		public RadElementPropertyMetadata(object defaultValue, ElementPropertyOptions options)
		{
			this.DefaultValue = defaultValue;
			this.Options = options;
		}

		public object DefaultValue { get; private set; }

		public ElementPropertyOptions Options { get; private set; }
	}

	/// <summary>A key of the value store; instances are compared by reference.</summary>
	public sealed partial class RadProperty
	{
		private RadProperty(string name, Type propertyType, Type ownerType, RadElementPropertyMetadata metadata)
		{
			this.Name = name;
			this.PropertyType = propertyType;
			this.OwnerType = ownerType;
			this.Metadata = metadata ?? new RadElementPropertyMetadata(null, ElementPropertyOptions.None);
		}

		public string Name { get; private set; }

		public Type PropertyType { get; private set; }

		public Type OwnerType { get; private set; }

		public RadElementPropertyMetadata Metadata { get; private set; }

		public static RadProperty Register(string name, Type propertyType, Type ownerType, RadElementPropertyMetadata metadata)
		{
			return new RadProperty(name, propertyType, ownerType, metadata);
		}

		public override string ToString()
		{
			return this.OwnerType.Name + "." + this.Name;
		}
	}

	public partial class RadPropertyChangedEventArgs : EventArgs
	{
		public RadPropertyChangedEventArgs(RadProperty property, object oldValue, object newValue)
		{
			this.Property = property;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public RadProperty Property { get; private set; }

		public object OldValue { get; private set; }

		public object NewValue { get; private set; }
	}

	public delegate void RadPropertyChangedEventHandler(object sender, RadPropertyChangedEventArgs e);

	/// <summary>An object with a value store for registered properties.</summary>
	public partial class RadObject : IDisposable
	{
		private readonly Dictionary<RadProperty, object> values = new Dictionary<RadProperty, object>();

		public event RadPropertyChangedEventHandler RadPropertyChanged;

		public bool IsDisposed { get; private set; }

		public object GetValue(RadProperty property)
		{
			object value;
			if (this.values.TryGetValue(property, out value))
			{
				return value;
			}
			return property.Metadata.DefaultValue;
		}

		/// <summary>Stores the value and raises OnPropertyChanged when it differs from the current one.</summary>
		public void SetValue(RadProperty property, object value)
		{
			object oldValue = this.GetValue(property);
			this.values[property] = value;
			if (!object.Equals(oldValue, value))
			{
				this.OnPropertyChanged(new RadPropertyChangedEventArgs(property, oldValue, value));
			}
		}

		public void ResetValue(RadProperty property)
		{
			object oldValue = this.GetValue(property);
			this.values.Remove(property);
			object newValue = property.Metadata.DefaultValue;
			if (!object.Equals(oldValue, newValue))
			{
				this.OnPropertyChanged(new RadPropertyChangedEventArgs(property, oldValue, newValue));
			}
		}

		protected virtual void OnPropertyChanged(RadPropertyChangedEventArgs e)
		{
			RadPropertyChangedEventHandler handler = this.RadPropertyChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public void Dispose()
		{
			if (!this.IsDisposed)
			{
				this.Dispose(true);
				this.IsDisposed = true;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
