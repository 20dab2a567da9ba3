using System;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	public class ErrorLogLine
	{
		#region Properties

		public UInt16 LineIndex { get; set; }

		public DateTime Timestamp { get; set; }

		public byte Category { get; set; }

		public byte Details { get; set; }

		#endregion

		/// <summary>
		/// Formats the line as "index: timestamp - category - details", using the current culture
		/// for the timestamp.
		/// </summary>
		public override string ToString()
		{
			string result = string.Format("{0}: {1} - {2} - {3}", LineIndex.ToString(), Timestamp.ToString(), Category.ToString(), Details.ToString());
			return result;
		}
	}
}
