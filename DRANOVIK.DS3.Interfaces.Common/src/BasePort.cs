/*
 * Abstract base for a port that belongs to an interface and hands out a connection built by
 * subclasses.
 */
namespace DRANOVIK.DS3.Interfaces.Common
{
    using Core.Common;
    using Core.Interfaces;
    using System;

    public abstract class BasePort : BaseIdentifier, IPort
    {
        public BasePort()
        {
        }

        public BasePort(IInterface inverterInterface, string name)
        {
            this.Interface = inverterInterface;
            this.Name = name;
            // The name also becomes the ID, but Name has a public setter, so renaming the port
            // later leaves the ID unchanged.
            base.ID = name;
        }

        ~BasePort()
        {
            ((IDisposable) this).Dispose();
        }

        void IDisposable.Dispose()
        {
            // This keeps the finalizer from running the cleanup a second time after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
            this.DisposeInternal();
        }

        protected virtual void DisposeInternal()
        {
        }

        public IInterface Interface { get; protected set; }
        public string Name { get; set; }
        public abstract IConnection GetConnection();
    }
}
