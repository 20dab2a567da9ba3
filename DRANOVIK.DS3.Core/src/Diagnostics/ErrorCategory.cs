using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	/// <summary>
	/// An error category of an inverter type: its value in the error log and its texts.
	/// </summary>
	public class ErrorCategory : BaseResourcibleIdentifier
	{
		#region Properties

		public byte Value { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Reads the id and the resources through the base, then the value byte.
		/// </summary>
		public override bool Deserialize(XmlNode node)
		{
			if (base.Deserialize(node))
			{
				this.Value = XmlAttributeHelper.GetByte(node, "value");
				return true;
			}
			return false;
		}

		#endregion
	}
}
