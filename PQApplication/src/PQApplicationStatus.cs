/*
 * Shows model-load and network status on the UI canvas. Each status has a pair of images: one is
 * shown and the other hidden depending on the flag, and the shared log text shows the latest
 * message. Init must run first, because it finds these objects by path and hides both success
 * images.
 */
using UnityEngine;
using UnityEngine.UI;

public class PQApplicationStatus
{
    private GameObject m_loadR;
    private GameObject m_loadW;
    private GameObject m_cmmuR;
    private GameObject m_cmmuW;
    private GameObject m_Log;

    public void Init()
    {
        m_loadR = GameObject.Find("Canvas/Status/LoadStatusImg");
        m_loadW = GameObject.Find("Canvas/Status/LoadStatusWImg");
        m_cmmuR = GameObject.Find("Canvas/Status/ComuStatusImg");
        m_cmmuW = GameObject.Find("Canvas/Status/ComuStatusWImg");
        m_Log = GameObject.Find("Canvas/Status/StatusLog");
        m_loadR.SetActive(false);
        m_cmmuR.SetActive(false);
    }

    public void UpdateLoadStatus(bool i_bLoad)
    {
        m_loadR.SetActive(i_bLoad);
        m_loadW.SetActive(!i_bLoad);
        if (i_bLoad)
        {
            m_Log.GetComponent<Text>().text = "模型加载成功";
            return;
        }
        m_Log.GetComponent<Text>().text = "模型加载失败";
    }

    public void UpdateCmmuStatus(bool i_bConnect)
    {
        m_cmmuR.SetActive(i_bConnect);
        m_cmmuW.SetActive(!i_bConnect);
        if (i_bConnect)
        {
            m_Log.GetComponent<Text>().text = "网络通讯创建成功";
            return;
        }
        m_Log.GetComponent<Text>().text = "网络通讯创建失败";
    }

    public void SetTitle(string i_strTitle)
    {
        // Looks up the title text by path on each call instead of keeping it.
        GameObject.Find("Canvas/Title/Text").GetComponent<Text>().text = i_strTitle;
    }
}
