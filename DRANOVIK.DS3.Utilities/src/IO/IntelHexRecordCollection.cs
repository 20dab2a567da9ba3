using System.Collections.Generic;

namespace DRANOVIK.DS3.Utilities.IO
{
	/// <summary>
	/// The records of an Intel Hex image, in file order.
	/// </summary>
	public class IntelHexRecordCollection : List<IntelHexRecord>
	{
	}
}
