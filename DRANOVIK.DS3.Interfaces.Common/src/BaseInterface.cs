/*
 * Abstract base for an interface that carries a name, a primary-interface flag and an access
 * profile, and leaves port enumeration to subclasses.
 */
namespace DRANOVIK.DS3.Interfaces.Common
{
    using Core.Common;
    using Core.Inverters;
    using Core.Interfaces;
    using System;

    public abstract class BaseInterface : BaseIdentifier, IInterface
    {
        protected BaseInterface()
        {
        }

        public string Name { get; protected set; }
        public bool IsPrimaryInterface { get; protected set; }
        public string AccessProfile { get; protected set; }

        ~BaseInterface()
        {
            ((IDisposable) this).Dispose();
        }

        void IDisposable.Dispose()
        {
            GC.SuppressFinalize(this);
            this.DisposeInternal();
        }

        /// <summary>
        /// Override this to release resources; it runs from an explicit Dispose and from the
        /// finalizer.
        /// </summary>
        protected virtual void DisposeInternal()
        {
        }

        public abstract PortCollection GetPorts();
    }
}
