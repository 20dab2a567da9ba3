using System;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Security
{
	/// <summary>
	/// A general Security exception.
	/// </summary>
	public class SecurityException : CoreException
	{
		#region Constructors (4) 
		/// <summary>
		///  Construct an SecurityException with default values.
		/// </summary>
		public SecurityException() { }

		/// <summary>
		/// Construct an SecurityException with a specific message.
		/// </summary>
		/// <param name="message">The message to use when constructing the SecurityException</param>
		public SecurityException(string message) : base(message) { }

		/// <summary>
		/// Construct an SecurityException to wrap an Exception which caused a problem.
		/// </summary>
		/// <param name="innerException">The Exception which caused the problem</param>
		public SecurityException(Exception innerException) : base(null, innerException) { }

		/// <summary>
		/// Construct an SecurityException with a specific message and to wrap an exception
		/// which caused the problem.
		/// </summary>
		/// <param name="message">The specific message for the SecurityException</param>
		/// <param name="innerException">The Exception which caused the problem</param>
		public SecurityException(string message, Exception innerException)
			: base(message, innerException) { }
		#endregion Constructors
	}
}
