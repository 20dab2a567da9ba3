using System;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// A general exception of the core.
    /// </summary>
    public class CoreException : Exception
    {
        #region Constructors (3)

        /// <summary>
        /// Construct a CoreException with default values.
        /// </summary>
        public CoreException() { }

        /// <summary>
        /// Construct a CoreException with a specific message.
        /// </summary>
        /// <param name="message">The message to use when constructing the CoreException</param>
        public CoreException(string message) : base(message) { }

        /// <summary>
        /// Construct a CoreException with a specific message and to wrap an exception which
        /// caused the problem.
        /// </summary>
        /// <param name="message">The specific message for the CoreException</param>
        /// <param name="innerException">The Exception which caused the problem</param>
        public CoreException(string message, Exception innerException)
            : base(message, innerException) { }

        #endregion Constructors
    }
}
