using System;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Management
{
	/// <summary>
	/// Is thrown when an interface or one of its ports cannot be found.
	/// </summary>
	public class InterfaceException : CoreException
	{
		public InterfaceException( string message )
			: base( message )
		{
		}
	}
}
