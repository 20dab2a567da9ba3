using System;
using System.Linq;
using DRANOVIK.DS3.Core.Interfaces;
using System.Net.Sockets;
using System.Net;

namespace DRANOVIK.DS3.Interfaces.Ethernet
{
    /// <summary>
    /// Discovers gateways by broadcasting a locator packet over UDP and turning each valid, new
    /// reply into a Gateway port.
    /// </summary>
    public class EthernetInterface : Common.BaseInterface
    {
        #region members

        private PortCollection ports;
        private bool sendData;
        private byte[] lastUdpReceiveBuffer;

        //Udp Communication; the application setting "EthernetBroadcastAddress" overrides the broadcast address
        private string BroadcastIp = System.Configuration.ConfigurationManager.AppSettings["EthernetBroadcastAddress"] ?? "255.255.255.255";
        private int UdpPort = 54321;
        /// <summary>
        /// Four-byte locator packet sent to the broadcast address; gateways reply on the same UDP
        /// port.
        /// </summary>
        private byte[] LocatorTag = new byte[] { 0xFF, 0x04, 0x02, 0xFB };

        //UdpDataFrame
        private int UdpFrameLength = 84;
        /// <summary>
        /// Offsets into the 84-byte reply frame: the IPv4 address takes bytes 5 to 8 and the MAC
        /// address bytes 9 to 14.
        /// </summary>
        private int StartOfIpAddressInDataFrame = 5;
        private int StartOfMacAddressInDataFrame = 9;

        #endregion

        public EthernetInterface()
        {
            ID = "Ethernet";
            this.Name = "Ethernet";
            IsPrimaryInterface = false;
            AccessProfile = "default";
        }

        /// <summary>
        /// Blocks until three receive timeouts in a row, so an empty network still costs at least
        /// three timeout periods. Each call rebuilds the port list from scratch.
        /// </summary>
        public override PortCollection GetPorts()
        {
            ports = new PortCollection();
            lastUdpReceiveBuffer = null;
            // Binding to the same port the locator is sent to means the local broadcast comes back
            // to this socket as well.
            UdpClient udpSender = new UdpClient(new IPEndPoint(IPAddress.Any,UdpPort));
            IPEndPoint senderEndPoint = new IPEndPoint(IPAddress.Any, 0);

            // A 10 ms receive timeout keeps each wait short; timeout errors count toward
            // ending the search and any other socket error ends it at once.
            udpSender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10);
            int timeOutCount = 0;
            sendData = true;
            while (true)
            {
                try
                {
                    if (sendData)
                    {
                        // The locator is sent once per call; later iterations only listen for
                        // further replies.
                        udpSender.Send(LocatorTag, LocatorTag.Length, BroadcastIp, UdpPort);
                        //After sending the locator tag gateway start to sending udp package
                        //the first package read is the echo of a broadcast, or the answer of a
                        //gateway the locator was sent to directly; CheckUdpFrame rejects the echo
                        CreateGateway(udpSender.Receive(ref senderEndPoint));

                        sendData = false;
                    }
                    // Any successful receive resets the timeout counter, so gateways that keep
                    // replying keep the loop running.
                    byte[] receiveBuffer = udpSender.Receive(ref senderEndPoint);
                    CreateGateway(receiveBuffer);

                    timeOutCount = 0;
                }
                catch (SocketException e)
                {
                    // Socket errors other than a timeout end the search.
                    if (e.ErrorCode == (int)SocketError.TimedOut)
                    {
                        if (timeOutCount == 2)
                        {
                            udpSender.Close();
                            break;
                        }
                        else
                            timeOutCount++;
                    }
                    else
                    {
                        udpSender.Close();
                        break;
                    }
                }
            }

            return ports;
        }

        /// <summary>
        /// Skips a reply whose buffer has the same contents as the last one kept.
        /// </summary>
        private void CreateGateway(byte[] receiveBuffer)
        {
            // Check if the package contains a new udp content (that was send by sender)
            // and check if the received udp package is valid
            if ((lastUdpReceiveBuffer == null || !receiveBuffer.SequenceEqual(lastUdpReceiveBuffer)) && CheckUdpFrame(receiveBuffer))
            {
                //Get IP address
                IPAddress ipAddress = GetGatewayIpAddress(receiveBuffer);
                //Get Mac address
                string macAddress = GetGatewayMacAddress(receiveBuffer);

                ports.Add(new Gateway(this, ipAddress.ToString()) { IpAddress = ipAddress, MacAddress = macAddress });
                lastUdpReceiveBuffer = receiveBuffer;
            }
        }

        /// <summary>
        /// A frame is valid only when it is exactly 84 bytes and its last byte is the negated 8-bit
        /// sum of the first 83. For example, if those bytes add up to 0x05, the last byte must be
        /// 0xFB.
        /// </summary>
        private bool CheckUdpFrame(byte[] receiveBuffer)
        {
            bool checkResult = false;
            if (receiveBuffer.Length == UdpFrameLength)
            {
                byte checkSum = 0;

                for (int index = 0; index < UdpFrameLength - 1; index++)
                {
                    checkSum -= receiveBuffer[index];
                }

                if (checkSum == receiveBuffer[UdpFrameLength - 1])
                    checkResult = true;

            }
            return checkResult;
        }

        private IPAddress GetGatewayIpAddress(byte[] receiveBuffer)
        {
            byte[] ipBytes = new byte[4];
            ipBytes[0] = receiveBuffer[StartOfIpAddressInDataFrame];
            ipBytes[1] = receiveBuffer[StartOfIpAddressInDataFrame + 1];
            ipBytes[2] = receiveBuffer[StartOfIpAddressInDataFrame + 2];
            ipBytes[3] = receiveBuffer[StartOfIpAddressInDataFrame + 3];

            return new IPAddress(ipBytes);
        }

        /// <summary>
        /// Builds uppercase hex pairs joined by colons, as in "00:1A:2B:3C:4D:5E".
        /// </summary>
        private string GetGatewayMacAddress(byte[] receiveBuffer)
        {
            string macAddress = string.Empty;

            for (int index = StartOfMacAddressInDataFrame; index < StartOfMacAddressInDataFrame + 6; index++)
            {
                macAddress += receiveBuffer[index].ToString("X2") + ":";
            }

            return macAddress.TrimEnd(':');
        }

    }
}
