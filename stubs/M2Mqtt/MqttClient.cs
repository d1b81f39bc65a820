// Stand-in for uPLibrary.Networking.M2Mqtt (an MQTT client that no registry serves): the members
// 005's PQCommunicationMQTT calls, handing the protocol on to MQTTnet.
using System;
using System.Buffers;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Protocol;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        readonly IMqttClient client = new MqttClientFactory().CreateMqttClient();
        readonly string host;
        readonly int port;

        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);

        /// <summary>Raised on the client's receive thread for every message of a subscribed topic.</summary>
        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;

        /// <summary>
        /// secure and caCert are ignored here, so the link is always plain TCP, unlike M2Mqtt,
        /// which opens TLS with the CA certificate when secure is true.
        /// </summary>
        public MqttClient(IPAddress brokerIpAddress, int brokerPort, bool secure, X509Certificate caCert)
        {
            host = brokerIpAddress.ToString();
            port = brokerPort;
            client.ApplicationMessageReceivedAsync += e =>
            {
                MqttMsgPublishEventHandler handler = MqttMsgPublishReceived;
                if (handler != null)
                    handler(this, new MqttMsgPublishEventArgs(e.ApplicationMessage.Topic, e.ApplicationMessage.Payload.ToArray()));
                return Task.CompletedTask;
            };
        }

        public bool IsConnected { get { return client.IsConnected; } }

        /// <summary>Returns the CONNACK code, 0 when accepted; a broker that does not answer leaves IsConnected false.</summary>
        public byte Connect(string clientId, string username, string password, bool cleanSession, ushort keepAlivePeriod)
        {
            MqttClientOptions options = new MqttClientOptionsBuilder()
                .WithTcpServer(host, port)
                .WithClientId(clientId)
                .WithCredentials(username, password)
                .WithCleanSession(cleanSession)
                .WithKeepAlivePeriod(TimeSpan.FromSeconds(keepAlivePeriod))
                .WithTimeout(TimeSpan.FromSeconds(5))
                .Build();
            // Any connect failure returns 3 here; M2Mqtt throws an exception instead.
            try
            {
                return (byte)client.ConnectAsync(options).GetAwaiter().GetResult().ResultCode;
            }
            catch (Exception)
            {
                return 3;  // server unavailable
            }
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            var builder = new MqttClientSubscribeOptionsBuilder();
            for (int i = 0; i < topics.Length; i++)
                builder.WithTopicFilter(topics[i], (MqttQualityOfServiceLevel)qosLevels[i]);
            client.SubscribeAsync(builder.Build()).GetAwaiter().GetResult();
            // Always 1 here; M2Mqtt returns the message id of the SUBSCRIBE packet.
            return 1;
        }

        public void Disconnect()
        {
            client.DisconnectAsync().GetAwaiter().GetResult();
        }
    }
}

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public abstract class MqttMsgBase
    {
        public const byte QOS_LEVEL_AT_MOST_ONCE = 0x00;
        public const byte QOS_LEVEL_AT_LEAST_ONCE = 0x01;
        public const byte QOS_LEVEL_EXACTLY_ONCE = 0x02;
    }

    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message)
        {
            Topic = topic;
            Message = message;
        }

        public string Topic { get; private set; }
        public byte[] Message { get; private set; }
    }
}
