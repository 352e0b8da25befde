using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using IDComponent.AppResource;

namespace IDComponent.TCP
{
    /// <summary>
    /// The product's client of its background service: connects over loopback to the port of the setting
    /// ServiceTCPPort and raises MessageReceived, on its own thread, for each message line the service
    /// sends. While no service listens it tries again every second, and nothing arrives.
    /// </summary>
    public class TCPClientWrapper
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(TCPMessage));

        public static TCPClientWrapper Instance { get; } = new TCPClientWrapper();

        public event MessageReceivedEventHandler MessageReceived;

        private TCPClientWrapper()
        {
            new Thread(Receive) { IsBackground = true, Name = "TCPClientWrapper" }.Start();
        }

        private void Receive()
        {
            int port = int.Parse(ResourceDictionary.Resources.GetResource("ServiceTCPPort"));
            while (true)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        StreamReader reader = new StreamReader(client.GetStream());
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            try
                            {
                                if (line.Trim().Length > 0)
                                    MessageReceived?.Invoke(this, (TCPMessage)serializer.Deserialize(new StringReader(line)));
                            }
                            catch (Exception ex)
                            {
                                Logger.Log("TCPClientWrapper: message not handled: " + ex.Message, Logger.Severity.Info);
                            }
                        }
                    }
                }
                catch (SocketException)
                {
                }
                catch (IOException)
                {
                }
                Thread.Sleep(1000);
            }
        }
    }
}
