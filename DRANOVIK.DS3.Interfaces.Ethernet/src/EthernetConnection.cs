using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Utilities.Collections;

namespace DRANOVIK.DS3.Interfaces.Ethernet
{
    /// <summary>
    /// Sends each command to a gateway as an 8-byte TCP header followed by the RS485 payload. It
    /// then unwraps the device reply from the response header.
    /// </summary>
    public class EthernetConnection : Common.BaseConnection
    {
        #region Fields

        private const int pduHeaderLength = 8;
        /// <summary>
        /// A payload of 9 bytes or more sets byte 1 of the header to 1; shorter payloads leave it
        /// at 0.
        /// </summary>
        private const int rs485LengthBoundary = 9;
        private int tcpPort = 5550;
        
        /// <summary>
        /// Timeout to be set on data communication between the host and the gateway device.
        /// </summary>
        private ushort timeOut = 500;

        /// <summary>
        /// Timout for commands where higher timeout values would be expected
        /// to avoid LAPD Id Unknown errors.
        /// </summary>
        private ushort longTimeOut = 1500;

        /// <summary>
        /// Timeout used in the Ethernet timeout calculation to allow lower-level 
        /// timouts to occur and to be returned prior to the Ethernet timeout occuring.
        /// </summary>
        private ushort timeOutForEthernet = 1000;

        private TcpClient tcpConnection;
        private NetworkStream netStream;

        /// <summary>
        /// Maps the configured baud-rate string to the code sent in the header. A string not listed
        /// here makes the dictionary lookup throw.
        /// </summary>
        private readonly Dictionary<string, ushort> baudRates = new Dictionary<string, ushort>()
        {
            { "2400", 0},
            { "4800", 1},
            { "9600", 2},
            { "19200", 3},
            { "38400", 4},
            { "76800", 5},
            { "115600", 6},
            { "115200", 6}
        };

        private AsyncProcessingQueue<ICommand> queque;

        #endregion

        public EthernetConnection()  { }

        public EthernetConnection(Gateway gateway)
        {
            this.GatewayPort = gateway;
        }

        public override bool Open()
        {
            return true;
        }

        public override bool Close()
        {
            return true;
        }

        public override bool NeedsLongTimouts { get; set; }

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

        public Gateway GatewayPort { get; set; }

        /// <summary>
        /// Commands run one at a time on the queue. Synchronous callers poll every 1 ms until the
        /// command reaches a final state or the queue stops.
        /// </summary>
        public override bool ExecuteCommand(ICommand command)
        {
            Queque.EnsureStarted();
            command.SetState(CommandState.Queued);
            Queque.Enqueue(command);
            if (!(command is IAsyncCommand))
            {
                while (Queque.IsRunning && command.State != CommandState.Finished && 
                    command.State != CommandState.Timeout && 
                    command.State != CommandState.Error)
                { 
                    System.Threading.Thread.Sleep(1);
                }
            }
            return (command.State == CommandState.Finished);
        }

        /// <summary>
        /// Executes the actual command
        /// </summary>
        protected virtual void ProcessCommandInternal(ICommand command)
        {
            string ipAddress;
            if (this.Inverter != null)
            {
                // Assumes the inverter's port is a Gateway; any other port type makes the cast
                // yield null.
                ipAddress = (Inverter.Port as Gateway).IpAddress.ToString();
                NeedsLongTimouts = Convert.ToBoolean(Inverter.Configuration.Get<string>("LongTimeout", "false"));
            }
            else
            {
                ipAddress = command.Configuration.Get<string>("IpAddress", GatewayPort.Name);
                NeedsLongTimouts = Convert.ToBoolean(command.Configuration.Get<string>("LongTimeout", "false"));
            }

            // The socket timeout is the base timeout, raised to twice the command timeout when
            // that is larger, plus 1000 ms. For example, a 400 ms command timeout with short
            // timeouts gives max(500, 800) + 1000 = 1800 ms.
            int usedTimeOut = (NeedsLongTimouts == true ? longTimeOut : timeOut);

            //If the timeout value for the transmission across the Gateway is too small then the 
            //host's receive time may expire before the commands internal time expires, which would be
            //non-optimal because we want a formal finish of the command so we can close out the Gateway
            //transmission correctly.
            usedTimeOut = (usedTimeOut < command.Timeout.TotalMilliseconds * 2) ? 
                (int)(command.Timeout.TotalMilliseconds * 2) : usedTimeOut;

            // Experimentally determined value.
            usedTimeOut += timeOutForEthernet;
            
            // Opens a new TCP connection for every queued command and closes it at the end of this
            // method.
            tcpConnection = new TcpClient(ipAddress, tcpPort);
            try
            {
            tcpConnection.ReceiveTimeout = usedTimeOut;
            tcpConnection.SendTimeout = usedTimeOut;
            netStream = tcpConnection.GetStream();

            if (command.Inverter != null)
            {
                command.Inverter.SetStatus(InverterStatus.Communicating);
            }

            command.SetState(CommandState.Running);
            List<ICommand> commands = new List<ICommand>();

            if (command is ICommandSet)
            {
                foreach (ICommand commandInSet in (command as ICommandSet).Commands)
                {
                    // Commands in a set inherit the parent's configuration, so they use its baud
                    // rate and timeouts.
                    commandInSet.Configuration = command.Configuration;
                    commands.Add(commandInSet);
                }
            }
            else
                commands.Add(command);

            bool executedCommandSuccessfully = true;

            // Every command in a set is sent even after an earlier one fails; any single failure
            // marks the whole set as failed.
            foreach (ICommand singleCommand in commands)
            {
                // Get memory stream for each single command and send it
                MemoryStream commandStream = CreateMemoryStreamForSingleCommand(singleCommand);
                try
                {
                    netStream.Write(commandStream.ToArray(), 0, commandStream.ToArray().Length);

                    //Extract rs485 frame from net stream and deserialize with memory stream
                    MemoryStream rs485Stream = new MemoryStream(ExtractRs485FrameFromNetStream());
                    bool deserializationResult = false;
                    if (rs485Stream.Length > 0)
                    {
                        deserializationResult = singleCommand.ReadFromStream(rs485Stream);
                    }

                    if (deserializationResult)
                    {
                        singleCommand.SetState(CommandState.Finished);
                    }
                    else
                    {
                        // The response from the device was either empty or otherwise incorrect
                        singleCommand.SetState(CommandState.Error);
                        executedCommandSuccessfully = false;
                    }

                    
                }
                catch (TimeoutException)
                {
                    singleCommand.SetState(CommandState.Timeout);
                    executedCommandSuccessfully = false;
                }
                catch
                {
                    singleCommand.SetState(CommandState.Error);
                    executedCommandSuccessfully = false;
                }
            }
            // Evaluate switch to set correct wwCmdState and device status
            if (command is ICommandSet)
            {
                if (executedCommandSuccessfully)
                {
                    command.SetState(CommandState.Finished);
                }
                else
                {
                    command.SetState(CommandState.Error);
                }
            }

            if (command.Inverter != null)
            {
                if (executedCommandSuccessfully)
                {
                    command.Inverter.SetStatus(InverterStatus.StandBy);
                }
                else
                {
                    command.Inverter.SetStatus(InverterStatus.Offline);
                }
            }

            // Commands that expect no response end as Finished even if reading the reply failed.
            if (command is INoResponseCommand)
            {
                command.SetState(CommandState.Finished);
            }

            if (command is IAsyncCommand)
            {
                IAsyncCommand asyncCommand = (command as IAsyncCommand);
                if (asyncCommand.Callback != null)
                {
                    asyncCommand.Callback(command);
                }
            }
            }
            finally
            {
                // The close is in a finally block, so an exception thrown earlier in this method
                // still closes the connection.
                tcpConnection.Client.Close();
            }
        }

        public override int DiscardReadBuffer()
        {
            return 0;
        }


        public override IInverter Inverter
        {
            get;
            set;
        }

        /// <summary>
        /// Create header for tcp pdu
        /// </summary>
        /// <param name="rs485Len">number of bytes in the RS485 payload</param>
        /// <param name="usedTimeOut">length of time to wait for a response from the device via the RS485 communication</param>
        /// <param name="baudRate"></param>
        /// <returns></returns>
        private byte[] CreateTcpHeader(ushort rs485Len, ushort usedTimeOut, string baudRate)
        {
            byte rs485LenInfo = 0;
            if (rs485Len >= rs485LengthBoundary)
            {
                rs485LenInfo = 1;
            }

            byte[] rs485Payload = BitConverter.GetBytes(rs485Len);
            byte[] baud = BitConverter.GetBytes(Convert.ToUInt16(baudRates[baudRate]));
            byte[] timeout = BitConverter.GetBytes(usedTimeOut);

            byte[] message = new byte[pduHeaderLength];

            //Command mode of the TCP/IP driver is always 0x33 on a write command
            message[0] = 0x33;

            //RS485len will be 1 if the packet is >= 9
            message[1] = rs485LenInfo;

            //low length
            message[2] = rs485Payload[0];

            //High length
            message[3] = rs485Payload[1];

            // Set the BaudRate in the TCP header.
            message[4] = baud[0];
            message[5] = baud[1];

            //AuxB Low 
            message[6] = timeout[0];            

            //Auxb hi 
            message[7] = timeout[1];


            return message;
        }

        /// <summary>
        /// Fill a memory stream with the data from a single command
        /// </summary>
        /// <param name="singleCommand">single command where the memory stream should be created for</param>
        /// <returns></returns>
        private MemoryStream CreateMemoryStreamForSingleCommand(ICommand singleCommand)
        {
            int usedTimeOut;

            if (singleCommand.Timeout == TimeSpan.Zero)
            {
                usedTimeOut = (NeedsLongTimouts == false ? timeOut : longTimeOut);
            }
            else
            {
                usedTimeOut = (int)(singleCommand.Timeout.TotalMilliseconds);
            }
            // Convert.ToUInt16 throws for command timeouts above 65535 ms.
            ushort use = Convert.ToUInt16(usedTimeOut);

            // Retrieve the baud rate from the configuration.
            string baudRate = singleCommand.Configuration.Get<string>("RS232_BaudRate", "19200");

            MemoryStream memoryStreamForPdu = new MemoryStream();
            

            singleCommand.WriteToStream(memoryStreamForPdu);


            // The length field counts only the payload bytes, not the 8 header bytes.
            byte[] tcpHeader = CreateTcpHeader((ushort)memoryStreamForPdu.ToArray().Length, use, baudRate);
            MemoryStream memoryStreamForComplete = new MemoryStream(tcpHeader.Length + memoryStreamForPdu.ToArray().Length);
            memoryStreamForComplete.Write(tcpHeader, 0, tcpHeader.Length);

            memoryStreamForComplete.Write(memoryStreamForPdu.ToArray(), 0, memoryStreamForPdu.ToArray().Length);

            return memoryStreamForComplete;
        }

        /// <summary>
        /// Extract the data that is wrapped in the Rs485 frame normally. This is considered as command for the device.
        /// </summary>
        /// <returns></returns>
        private byte[] ExtractRs485FrameFromNetStream()
        {


            int readIndex = 0;

            ushort rs485Len = 0;
            bool stayInLoop = true;

            byte[] network = new byte[1024];
            List<byte> all = new List<byte>();
            List<byte> rs485Frame = new List<byte>();
            byte[] rs485LenHex = new byte[2];

            //Read all the data in the netStream sent after the TCP.
            try
            {
                do
                {
                    // Each read appends only the bytes that arrived; reading continues until the
                    // header and the declared payload have been received.
                    int bytesRead = netStream.Read(network, 0, network.Length);
                    if (bytesRead <= 0)
                    {
                        break;
                    }

                    all.AddRange(network.Take(bytesRead));
                    network = new byte[1024];
                }
                while (netStream.DataAvailable || all.Count < pduHeaderLength ||
                    all.Count < pduHeaderLength + (all[3] * 256 + all[2]));
            }
            catch (Exception )
            {
                stayInLoop = false;
            }
        
            int state = 0;

            while (stayInLoop)
            {

                byte currentData = all[readIndex++];
                switch (state)
	                {
                        case (int)States.TcpCmd :
                            // The first byte must be 0xB3; otherwise the loop ends with no
                            // payload.
                            stayInLoop = (currentData == 0xb3);
                            state++;
                            break;
                        case (int)States.TcpMode:
                            state++;
                            break;
                        case (int)States.TcpLenLow:
                            rs485LenHex[0] = currentData;
                            state++;
                            break; 
                        case (int)States.TcpLenHigh:
                            rs485LenHex[1] = currentData;
                            // The length is little-endian. For example, the bytes 0x0A 0x00 give a
                            // 10-byte payload.
                            rs485Len = (ushort)(rs485LenHex[1] * 256 + rs485LenHex[0]);
                            state++;
                            break; 
                        case (int)States.TcpAuxALow:
                            state++;                   
                            break;
                        case (int)States.TcpAuxAHigh:
                            state++;                   
                            break;
                        case (int)States.TcpAuxBLow:
                            state++;
                            break;
                        case (int)States.TcpAuxBHigh:
                            state++;
                            break;
                        case (int)States.Rs485Frame:

                            //add to existing list
                            rs485Frame.Add(currentData);

                            // A declared length of zero never matches after the first payload byte
                            // is added, so parsing runs on until the indexing goes past the
                            // received data and throws.
                            stayInLoop = !(rs485Frame.Count == rs485Len);
                            break;
                        default:
                            stayInLoop = false;
                            break;
	                }
              

            }

            return rs485Frame.ToArray();
        }
        
        enum States
        {
            TcpCmd,
            TcpMode, 
            TcpLenLow,
            TcpLenHigh,
            TcpAuxALow,
            TcpAuxAHigh,
            TcpAuxBLow,
            TcpAuxBHigh,
            Rs485Frame
        }
        
    }
}
