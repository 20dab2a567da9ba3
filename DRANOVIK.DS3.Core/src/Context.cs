using System;
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core
{
	/// <summary>
	/// A process-wide service registry keyed by type. It has no locking, so services should be
	/// registered before concurrent use.
	/// </summary>
	public static class Context
	{
        #region Fields

        private static Dictionary<Type, object> services = new Dictionary<Type, object>();

        #endregion

        #region Methods

        /// <summary>
        /// Registering again replaces the earlier service. A null service is ignored.
        /// </summary>
        public static void RegisterService<T>(object service) where T : class
        {
            if (service != null)
            {
                services[typeof(T)] = service;
            }
        }

        /// <summary>
        /// Returns null when the type is not registered or the stored object is not a T.
        /// </summary>
        public static T Get<T>() where T : class
        {
            Type type = typeof(T);
            if (!services.ContainsKey(type))
            {
                return null;
            }
            else
            {
                return services[type] as T;
            }
        }
        #endregion
	}
}
