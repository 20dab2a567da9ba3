using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	public class ErrorDetail : BaseResourcibleIdentifier
	{
		#region Properties

		public byte Value { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// True when every bit of Value is set in the argument. Example: Value 0x05 matches 0x0D
		/// but not 0x04. A Value of 0 matches any input.
		/// </summary>
		public bool IsValueBitSet(byte value)
		{
			return (value & this.Value) == this.Value;
		}

		/// <summary>
		/// Does not call the base; it reads the id, the resources and the value byte directly.
		/// </summary>
		public override bool Deserialize(XmlNode node)
		{
			if (node != null)
			{
				this.ID = XmlAttributeHelper.GetString(node, "id");
				this.Resources.Deserialize(node);
				this.Value = XmlAttributeHelper.GetByte(node, "value");
				return true;
			}
			return false;
		}

		#endregion
	}
}
