/*
 * Shares one serial port among several users and runs commands against it one at a time on a
 * background queue. Open builds the SerialPort from the inverter's configuration, or from fixed
 * defaults, and counts each caller. Close counts down and shuts the port and queue only when the
 * last user leaves. ExecuteCommand hands a command to the queue, whose worker
 * ProcessCommandInternal sets baud rate and timeout, writes and reads the command over the port's
 * stream, and records the outcome as command state and inverter status. Synchronous callers poll
 * that state until it settles.
 */
using System.IO.Ports;
using System.Threading;
using System;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Interfaces.Common;
using DRANOVIK.DS3.Utilities.Collections;

namespace DRANOVIK.DS3.Interfaces.RS232
{
    /// <summary>
    /// Represents a RS232 connection.
    /// </summary>
    public class RS232Connection : BaseConnection, ILoggable
    {
        /// <summary>
        /// Number of Open calls that Close has not yet matched; the port is closed only when it
        /// falls back to zero.
        /// </summary>
        protected int UsageCount { get; set; }

        public override bool NeedsLongTimouts { get; set; } = false;

        /// <summary>
        /// Returns or sets if a connection is open.
        /// </summary>
        public override bool IsOpen
        {
            // Open state is read straight from the port and the setter ignores assignments, so a
            // connection with no port yet reports closed.
            get => SerialPort != null && SerialPort.IsOpen;
            protected set { }
        }

        /// <summary>
        /// Gets or sets the serial port.
        /// </summary>
        protected SerialPort SerialPort { get; set; }

        public RS232Port Port { get; set; }
        public override Core.Inverters.IInverter Inverter { get; set; }
        
        /// <summary>
        /// Created on first use with ProcessCommandInternal as its worker, so every command sent
        /// through ExecuteCommand is handled by that one method.
        /// </summary>
        protected AsyncProcessingQueue<ICommand> Queque
        {
            get
            {
                if (queque == null)
                {
                    queque = new AsyncProcessingQueue<ICommand>(ProcessCommandInternal);
                }
                return queque;
            }
        }
        
        public RS232Connection()
        {

        }

        public RS232Connection(RS232Port port)
        {
            this.Port = port;
        }

        AsyncProcessingQueue<ICommand> queque;

        /// <summary>
        /// Read timeouts in milliseconds: 500 by default, 1000 when NeedsLongTimouts is set; a
        /// command's own non-zero Timeout overrides both.
        /// </summary>
        int timeOut = 500;
        int longTimeOut = 1000;

        /// <summary>
        /// Opens the connection.
        /// </summary>
        /// <returns>True if the connection was opened, false otherwise.</returns>
        public override bool Open()
        {
            // A second Open on an already open port only counts the extra user and returns false,
            // so each caller must still call Close once.
            if (IsOpen)
            {
                UsageCount++;
                return false;
            }

            if (Inverter != null)
            {
                // Convert.ToBoolean accepts only "true" or "false" in any letter case; any other
                // text in the LongTimeout setting throws a FormatException here.
                NeedsLongTimouts = Convert.ToBoolean(Inverter.Configuration.Get<string>("LongTimeout", "false"));

                // An existing SerialPort is reused as it is, so the baud rate and timeout chosen
                // here apply only on the first Open; later changes are made per command in
                // ProcessCommandInternal.
                if (SerialPort == null)
                {
                    SerialPort = new SerialPort
                    {
                        PortName = Port.Name,
                        BaudRate = Convert.ToInt32(Inverter.Configuration.FindByID("RS232_BaudRate").Value),
                        ReadTimeout = NeedsLongTimouts ? this.longTimeOut : timeOut,
                        StopBits = StopBits.One,
                        DataBits = 8,
                        Parity = Parity.None
                    };
                }
            }
            else if (SerialPort == null) //if Inverter was not found, set default port parameters.
            {
                // Without an inverter the port falls back to 19200 baud, 8 data bits, no parity
                // and one stop bit.
                SerialPort = new SerialPort
                {
                    PortName = Port.Name,
                    BaudRate = 19200,
                    ReadTimeout = NeedsLongTimouts ? this.longTimeOut : timeOut,
                    StopBits = StopBits.One,
                    DataBits = 8,
                    Parity = Parity.None
                };
            }

            // If opening throws, UsageCount is not incremented, so a failed Open needs no matching
            // Close.
            SerialPort.Open();
            UsageCount++;
            return true;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        /// <returns>True if the connection was closed, false otherwise.</returns>
        public override bool Close()
        {
            // Close without a matching Open returns false and leaves the port alone.
            if (UsageCount > 0)
            {
                UsageCount--;

                // Only the last user closes the port and stops the queue; errors from either step
                // are swallowed and Close still returns true.
                if (UsageCount == 0 && IsOpen && SerialPort != null)
                {
                    try
                    {
                        SerialPort.Close();
                    }
                    catch { }
                    try
                    {
                        queque.Stop();
                    }
                    catch { }
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="command">Command to be executed.</param>
        /// <returns>True if the command was executed, false otherwise.</returns>
        public override bool ExecuteCommand(ICommand command)
        {
            // The worker is started here, before the command is marked Queued and enqueued, so a
            // queue stopped by Close runs again on the next command.
            Queque.EnsureStarted();
            command.SetState(CommandState.Queued);

            Queque.Enqueue(command);

            //wait until command is finished.
            if (!(command is DRANOVIK.DS3.Core.Interfaces.IAsyncCommand))
            {
                // Non-async commands block the caller, polling every millisecond until the worker
                // sets a final state; the loop also ends if the queue stops, and false is then
                // returned unless the state reached Finished.
                while (Queque.IsRunning && (command.State != CommandState.Finished && command.State != CommandState.Cancelled && command.State != CommandState.Failed))
                {
                    Thread.Sleep(1);
                }
            }

            // Async commands return right after enqueueing, so this is true only if the worker has
            // already finished them.
            if (command.State == CommandState.Finished)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on the queue worker for one command at a time and relies on Open having created
        /// SerialPort. The command's RS232_BaudRate, default 19200, is applied first, closing and
        /// reopening the port when it differs.
        /// </summary>
        protected virtual void ProcessCommandInternal(ICommand command)
        {
            int b = command.Configuration.Get<int>("RS232_BaudRate", 19200);
            if (SerialPort.BaudRate != b)
            {
                if (IsOpen)
                {
                    SerialPort.Close();
                }
                SerialPort.BaudRate = b;
                SerialPort.Open();
            }
            if (!SerialPort.IsOpen)
            {
                SerialPort.Open();
            }

            if (command.Inverter != null)
            {
                command.Inverter.SetStatus(Core.Inverters.InverterStatus.Communicating);

                // Refreshing NeedsLongTimouts from the command's inverter here lets each command
                // pick its own timeout below.
                NeedsLongTimouts = Convert.ToBoolean(command.Inverter.Configuration.Get<string>("LongTimeout", "false"));
            }
            command.SetState(CommandState.Executing);

            bool b1;

            try
            {
                // Example: a command Timeout of 2 seconds gives 2000 ms; a zero Timeout gives 1000
                // ms with long timeouts, otherwise 500 ms. The cast drops fractional milliseconds.
                SerialPort.ReadTimeout = command.Timeout != TimeSpan.Zero ? (int)command.Timeout.TotalMilliseconds : NeedsLongTimouts ? this.longTimeOut : timeOut;
                b1 = command.WriteToStream(SerialPort.BaseStream);
                // Command sets are only written here and get no final state from this step; every
                // other command is read back and marked Finished or Failed by the read result.
                if (!(command is DRANOVIK.DS3.Core.Interfaces.ICommandSet))
                {
                    b1 = command.ReadFromStream(SerialPort.BaseStream);
                    if (b1)
                    {
                        command.SetState(CommandState.Finished);
                    }
                    else
                    {
                        command.SetState(CommandState.Failed);
                    }
                }

                // Inverter status follows the last result: the write result for command sets, the
                // read result for others.
                if (command.Inverter != null)
                {
                    if (b1)
                    {
                        command.Inverter.SetStatus(Core.Inverters.InverterStatus.Communicated);
                    }
                    else
                    {
                        command.Inverter.SetStatus(Core.Inverters.InverterStatus.Failed);
                    }
                }
                
                // Commands that expect no reply are set to Finished even when their read failed.
                if (command is DRANOVIK.DS3.Core.Interfaces.INoResponseCommand)
                {
                    command.SetState(CommandState.Finished);
                }
            }
            catch (TimeoutException)
            {
                // A timeout marks the command Cancelled and any other exception marks it Failed;
                // in both cases the inverter status is left at Communicating.
                command.SetState(CommandState.Cancelled);
            }
            catch (Exception)
            {
                command.SetState(CommandState.Failed);
            }

            // Async commands learn their outcome only through this callback, which is invoked on
            // the worker thread after the steps above.
            if (command is DRANOVIK.DS3.Core.Interfaces.IAsyncCommand asyncCommand)
            {
                if (asyncCommand.Callback != null)
                {
                    asyncCommand.Callback(command);
                }
            }
        }

        /// <summary>
        /// Discards all remaining unread bytes in the read buffer.
        /// </summary>
        /// <returns>Number of bytes that were unread.</returns>
        public override int DiscardReadBuffer()
        {
            if (SerialPort.IsOpen)
            {
                // Reads and drops whatever is buffered, returning the number of characters it
                // held. Nothing buffered returns at once: Mono's ReadExisting waits for the read
                // timeout then and throws.
                if (SerialPort.BytesToRead == 0) return 0;
                string s = SerialPort.ReadExisting();

                return s.Length;
            }
            // A closed port reports nothing discarded.
            return 0;
        }

        Log log;
        /// <summary>
        /// Created on first access with this connection as its source.
        /// </summary>
        public Log Log
        {
            get
            {
                if (log == null)
                {
                    log = new Log(this);
                }
                return log;
            }
        }
    }
}
