/*
 * Starts the viewer: reads connection and title settings from the command line, imports the first
 * glTF file in StreamingAssets, shows status on screen and subscribes to an MQTT topic. Incoming
 * MQTT text goes to PQMessageCenter, which queues it, and Update drains that queue each frame. The
 * loader that finishes sets the loaded root on the message center, so later messages can locate
 * elements. A second path downloads a GLB over HTTP in a coroutine and passes the bytes to Update
 * through a flag; Update then builds the model from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Siccity.GLTFUtility;
using UnityEngine;
using UnityEngine.Networking;

public class PQApplication : MonoBehaviour
{
    private GameObject m_rootGame;
    private bool m_bDownloaded;
    private byte[] m_bResource;

    private PQCommunicationMQTT m_mqCmcn;
    private PQMessageCenter m_msgCenter;
    private PQApplicationStatus m_appStatus;
    private string m_strIP;
    private string m_strTopic;
    private string m_strTitle;

    void Start()
    {
        InitCmdLine();
        string strFilePath = GetFilePath();
        Debug.Log("strFilePath >: " + strFilePath);
        // With no glTF file the method ends here, so no status, message center or MQTT connection
        // is created. Update's null check on m_msgCenter covers that case.
        if (strFilePath.Length == 0)
        {
            return;
        }
        ImportGLTFAsync(strFilePath);
       
        m_appStatus = new PQApplicationStatus();
        m_appStatus.Init();
        Debug.Log("title: " + m_strTitle);
        m_appStatus.SetTitle(m_strTitle);

        // Made before the broker connection, so a message that arrives at once has somewhere to go.
        m_msgCenter = new PQMessageCenter();
        m_mqCmcn = new PQCommunicationMQTT();
        // Port 1883 is the standard unencrypted MQTT port, and QoS 1 asks for at-least-once
        // delivery.
        bool bConnect = m_mqCmcn.ConnectToBroker(m_strIP, 1883, m_strTopic, 1);
        m_mqCmcn.SetMsgReciveCallBack(MQTTCallBackFunc);
        // Only the connection result is shown here; load status is set later by the import
        // callback.
        m_appStatus.UpdateCmmuStatus(bConnect);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("GetKeyDown _>: Escape");
            Application.Quit();
        }
        if (m_msgCenter != null)
        {
            m_msgCenter.InvokeMsg();
        }
        // The flag is cleared before loading, so each download is parsed once.
        if (m_bDownloaded)
        {
            m_bDownloaded = false;
            LoadByServer();
        }

    }

    private void OnDestroy()
    {
        if (m_mqCmcn != null)
        {
            m_mqCmcn.Close();
        }
    }

    /// <summary>
    /// Each recognised flag takes the argument after it, and a later copy of a flag overrides an
    /// earlier one. A flag given last has no value and is ignored. With "-MonitorTitle Hall" the
    /// title becomes "Hall"; any missing flag leaves an empty string.
    /// </summary>
    private void InitCmdLine()
    {
        string strConnectIP = "";
        string strConnectTopic = "";
        string strMonitorTitle = "";
        string[] args = Environment.GetCommandLineArgs();
        if (args.Length != 0)
        {
            for (int i_nCounter = 0; i_nCounter < args.Length; i_nCounter++)
            {
                string strVal = args[i_nCounter];
                if(strVal =="-ConnectIP" && ((i_nCounter+1) < args.Length))
                {
                    strConnectIP = args[i_nCounter + 1];
                }
                if (strVal == "-ConnectTopic" && ((i_nCounter + 1) < args.Length))
                {
                    strConnectTopic = args[i_nCounter + 1];
                }
                if (strVal == "-MonitorTitle" && ((i_nCounter + 1) < args.Length))
                {
                    strMonitorTitle = args[i_nCounter + 1];
 
                }

            }
        }
        m_strIP = strConnectIP;
        m_strTopic = strConnectTopic;
        m_strTitle = strMonitorTitle;
    }

    

    /// <summary>
    /// Only queues the message; element changes are applied when Update next calls InvokeMsg.
    /// </summary>
    private void MQTTCallBackFunc(string strMsg)
    {
        
        m_msgCenter.AddMsg(strMsg);
        Debug.Log(strMsg);

    }

    /// <summary>
    /// 异步导入GLB
    /// </summary>
    /// <param name="filepath"></param>
    void ImportGLBAsync(string filepath)
    {
        Debug.Log("ImportGLBAsync >: ");
        ImportSettings importSettings = new ImportSettings();
        importSettings.useLegacyClips = true;

        Importer.ImportGLBAsync(filepath, importSettings, OnFinishAsync);
    }

    /// <summary>
    /// 异步导入
    /// </summary>
    /// <param name="filepath"></param>
    void ImportGLTFAsync(string filepath)
    {
        Debug.Log("ImportGLTFAsync >: ");
        ImportSettings importSettings = new ImportSettings();
        importSettings.useLegacyClips = true;

        RalvoLiaGLTFLoader.PQGLTFLoader.PQImportGLTFAsync(filepath, importSettings, OnFinishAsync);
    }

    void LoadGLBByStream()
    {
        Debug.Log("LoadGLBByStream start: ");
        string url = "http://models.example:8188/Resources/演示文件-5108.glb";
        Debug.Log("start load url: " + url);
        LoadAssetsFromServer(url, "Scene.glb");
    }

    /// <summary>
    /// Only starts the request; the bytes arrive later through the coroutine and are loaded by
    /// Update once m_bDownloaded is set.
    /// </summary>
    public void LoadAssetsFromServer(string uri, string fileName)
    {
        UnityWebRequest unityWebRequest = UnityWebRequest.Get(uri);
        StartCoroutine(LoadAssetsFromServer(unityWebRequest, fileName));
    }

    IEnumerator LoadAssetsFromServer(UnityWebRequest unityWebRequest, string fileName)
    {
        Debug.Log("in func LoadAssetsFromServer: ");

        yield return unityWebRequest.SendWebRequest();
        // On failure only the error is logged, so no flag is set and nothing is loaded.
        if (unityWebRequest.isNetworkError || unityWebRequest.isHttpError)
        {
            Debug.Log("Download Error:" + unityWebRequest.error);

        }
        else
        {
            Debug.Log("in func LoadAssetsFromServer else: ");
            if (unityWebRequest.isDone)
            {
                m_bResource = unityWebRequest.downloadHandler.data;

                m_bDownloaded = true;
            }
        }
    }

    /// <summary>
    /// Builds the model from the downloaded bytes, marks loading as done and gives the message
    /// center the new root, as OnFinishAsync does for the file import.
    /// </summary>
    void LoadByServer()
    {
        ImportSettings importSettings = new ImportSettings();
        importSettings.useLegacyClips = true;

        AnimationClip[] clip = null;


        // 导入
        m_rootGame = RalvoLiaGLTFLoader.PQGLTFLoader.PQLoadFromBytes(m_bResource, importSettings, out clip);
        m_appStatus.UpdateLoadStatus(true);

        // 设置修改件
        if (m_msgCenter != null)
        {
            m_msgCenter.RootGameObj = m_rootGame;
        }
    }

    /// <summary>
    /// Returns the full path of the first *.gltf match in StreamingAssets, or an empty string if
    /// there is none.
    /// </summary>
    private string GetFilePath()
    {
        string strFilePath = "";
        DirectoryInfo dir = new DirectoryInfo(Application.streamingAssetsPath);
        FileInfo[] fileGltfInfo = dir.GetFiles("*.gltf");
        if(fileGltfInfo.Length != 0)
        {
            strFilePath = fileGltfInfo[0].FullName;
        }
        return strFilePath;
    }

    /// <summary>
    /// Shared completion callback for both async importers.
    /// </summary>
    void OnFinishAsync(GameObject result, AnimationClip[] clip)
    {
        m_rootGame = result;
        m_appStatus.UpdateLoadStatus(true);
        if (m_msgCenter != null)
        {
            m_msgCenter.RootGameObj = m_rootGame;
        }
    }
}
