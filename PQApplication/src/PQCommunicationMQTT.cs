/*
 * Wraps an M2Mqtt client that connects to one broker and subscribes to one topic. Each received
 * payload is decoded as UTF-8 text and passed to the single callback set by SetMsgReciveCallBack.
 * ConnectToBroker must run before Close has anything to disconnect.
 */
using System;
using System.Text;
using UnityEngine;
using uPLibrary.Networking.M2Mqtt;
using System.Net;
using uPLibrary.Networking.M2Mqtt.Messages;

public class PQCommunicationMQTT
{
    private MqttClient m_mqClient;
    public int m_nQOS;
    public mqttReciveCallFunc m_msgCallBack;

    public PQCommunicationMQTT()
    {
        Debug.Log("PQCommunicationMQTT: 对象已创建");
    }

    public bool ConnectToBroker(string i_strIP, int i_nPort, string i_strTopic, int i_nQOS)
    {
        bool bRet = false;
        // IPAddress.Parse throws on an empty or malformed address, so an empty -ConnectIP value
        // makes this call throw rather than return false.
        m_mqClient = new MqttClient(IPAddress.Parse(i_strIP), i_nPort, false, null);
        m_mqClient.MqttMsgPublishReceived += client_MqttMsgPublishReceived;

        string strClientId = Guid.NewGuid().ToString();
        strClientId = "PQ_" + strClientId;

        // A new "PQ_" plus GUID client ID for each connection keeps two viewers from sharing an
        // ID. The connection uses empty credentials, a clean session and a 60 second keep-alive.
        m_mqClient.Connect(strClientId, "", "", true, 60);

        // 判断是否连接成功
        if (m_mqClient.IsConnected)
        {
            bRet = true;
            // 订阅指定消息
            string[] topics = { i_strTopic };
            byte bytValue;
            // QoS values other than 0, 1 or 2 fall back to at-least-once.
            switch (i_nQOS)
            {
                case 0:
                    bytValue = MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE;
                    break;
                case 1:
                    bytValue = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
                    break;
                case 2:
                    bytValue = MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE;
                    break;
                default:
                    bytValue = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
                    break;
            }

            byte[] bytQos = new byte[] { bytValue };
            m_mqClient.Subscribe(topics, bytQos);
        }
        return bRet;
    }

    /// <summary>
    /// Any exception raised while disconnecting is caught and ignored.
    /// </summary>
    public void Close()
    {
        try
        {
            if (m_mqClient == null)
            {
                return;
            }

            if (m_mqClient.IsConnected)
            {
                m_mqClient.Disconnect();
            }
        }
        catch
        {

        }

    }

    public void SetMsgReciveCallBack(mqttReciveCallFunc i_msgCallBack)
    {
        m_msgCallBack = i_msgCallBack;
    }

    public delegate void mqttReciveCallFunc(string strMsg);

    void client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
    {
        m_msgCallBack(System.Text.Encoding.UTF8.GetString(e.Message));
    }
}
