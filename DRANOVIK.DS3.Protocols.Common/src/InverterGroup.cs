namespace DRANOVIK.DS3.Protocols.Common {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using DRANOVIK.DS3.Core.Inverters;

	/// <summary>
	/// A group of inverters that is handled as one inverter, such as a rack or a module. The
	/// device work is done by the children: connecting, loading, storing and undoing settings go
	/// to each child, and the group is connected while at least one child is.
	/// </summary>
	public class InverterGroup : Inverter, IInverterGroup {
		private InverterCollection childs;

		/// <summary>The children; an inverter added without a parent gets this group as parent.</summary>
		public InverterCollection Childs {
			get {
				if(this.childs == null) {
					this.childs = new InverterCollection(this);
				}
				return this.childs;
			}
			set {
				this.childs = value;
			}
		}

		/// <summary>The value of one setting of each child, in the order of the children.</summary>
		public IEnumerable<object> GetSettings(string id) {
			foreach(IInverter child in this.Childs) {
				yield return child.GetSettingValueValue(id);
			}
		}

		public IEnumerable<T> GetSettings<T>(string id) {
			foreach(IInverter child in this.Childs) {
				yield return child.GetSettingValueValue<T>(id);
			}
		}

		public override bool HasUnstoredChanges {
			get {
				return this.Childs.Any(child => child.HasUnstoredChanges);
			}
		}

		/// <summary>Connects each child; a child that cannot be reached is logged and the others are
		/// still connected.</summary>
		public override void Connect() {
			bool isConnected = false;
			foreach(IInverter child in this.Childs) {
				try {
					child.Connect();
				} catch(Exception exception) {
					this.Log.LogException(exception);
				}
				isConnected |= child.Status == InverterStatus.Connected;
			}
			this.SetStatus(isConnected ? InverterStatus.Connected : InverterStatus.Failure);
		}

		public override void Disconnect() {
			foreach(IInverter child in this.Childs) {
				child.Disconnect();
			}
			this.SetStatus(InverterStatus.Disconnected);
		}

		public override bool Echo() {
			return this.Childs.Any(child => child.Echo());
		}

		public override void UpdateSetting(string id, object value, bool store) {
			foreach(IInverter child in this.Childs) {
				child.UpdateSetting(id, value, store);
			}
		}

		public override void LoadSettings(bool enforce, bool async) {
			foreach(IInverter child in this.Childs) {
				child.LoadSettings(enforce, async);
			}
		}

		public override void LoadSettings(bool enforce, bool async, params string[] ids) {
			foreach(IInverter child in this.Childs) {
				child.LoadSettings(enforce, async, ids);
			}
		}

		public override void StoreSettings(bool updatedOnly) {
			foreach(IInverter child in this.Childs) {
				child.StoreSettings(updatedOnly);
			}
		}

		public override void UndoSettings() {
			foreach(IInverter child in this.Childs) {
				child.UndoSettings();
			}
		}

		public override void ResetUnstoredChanges() {
			foreach(IInverter child in this.Childs) {
				child.ResetUnstoredChanges();
			}
		}
	}
}
