using System;
using System.Threading;
using System.Globalization;

namespace DRANOVIK.DS3.Core.Globalization
{
	/// <summary>
	/// Switches CurrentCulture of the calling thread and restores the previous culture on Dispose.
	/// Dispose must run on the same thread.
	/// </summary>
	public class CultureImpersonation : IDisposable
    {
        #region Constructors

        private CultureImpersonation(CultureInfo oldCulture, CultureInfo newCulture)
        {
            this.OldCulture = oldCulture;
            this.NewCulture = newCulture;
            Thread.CurrentThread.CurrentCulture = this.NewCulture;
        }

        #endregion

        #region Properties

        public CultureInfo OldCulture { get; protected set; }

        public CultureInfo NewCulture { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Throws CultureNotFoundException for an unknown culture name.
        /// </summary>
        public static IDisposable Impersonate(string newCulture)
        {
            return CultureImpersonation.Impersonate(CultureInfo.GetCultureInfo(newCulture));
        }

        public static IDisposable Impersonate(CultureInfo newCulture)
        {
            return new CultureImpersonation(Thread.CurrentThread.CurrentCulture, newCulture);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = this.OldCulture;
        }
        #endregion
	}
}
