/*
 * Abstract base for a connection to an inverter. Subclasses supply opening, closing, command
 * execution and read-buffer discarding, while the base tracks IsOpen and closes an open connection
 * when it is disposed or finalized.
 */
namespace DRANOVIK.DS3.Interfaces.Common
{
    using Core.Inverters;
    using Core.Interfaces;
    using System;

    public abstract class BaseConnection : IConnection
    {
        protected BaseConnection()
        {
        }

        public virtual bool IsOpen { get; protected set; }

        ~BaseConnection()
        {
            ((IDisposable) this).Dispose();
        }

        void IDisposable.Dispose()
        {
            GC.SuppressFinalize(this);
            this.DisposeInternal();
        }

        protected virtual void DisposeInternal()
        {
            // Close runs only while IsOpen is true, so disposing an already closed connection does
            // nothing.
            if (this.IsOpen)
            {
                this.Close();
            }
        }

        public abstract bool NeedsLongTimouts { get; set; }

        public abstract bool Open();
        public abstract bool Close();
        public abstract bool ExecuteCommand(ICommand command);
        public abstract int DiscardReadBuffer();

        public abstract IInverter Inverter { get; set; }
    }
}
