/*
 * Turns JSON messages into position and colour changes on elements of the loaded model. AddMsg
 * parses each message into a PQMsgObject and queues it. InvokeMsg later drains the whole queue,
 * finds each element by its ID and sets its local position and rotation or the colour of its
 * materials. Elements are found by searching the root's children for a PQVariable with a matching
 * ElementID, and each lookup result is kept in a dictionary. RootGameObj must be set before a
 * message naming an uncached ID is applied.
 */
using Siccity.GLTFUtility;
using Siccity.GLTFUtility.Converters;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One position entry of a message: element ID, translation and rotation, each read from JSON
/// through its converter.
/// </summary>
public class PQObjectPos
{
    public int elemID;                         // 构件ID
    [JsonConverter(typeof(TranslationConverter))]
    public Vector3 translation = Vector3.zero; // 坐标位置数据

    [JsonConverter(typeof(QuaternionConverter))]
    public Quaternion rotation = Quaternion.identity; // 四元素旋转数据
}

/// <summary>
/// One colour entry of a message, read the same way.
/// </summary>
public class PQObjectColor
{
    public int elemID;                         // 构件ID
    [JsonConverter(typeof(ColorRGBAConverter))]
    public Color color = Color.white;            // 颜色数据
}

/// <summary>
/// A message may carry either list or both; a missing list stays null and is skipped.
/// </summary>
public class PQMsgObject
{
    public List<PQObjectPos> positions;       // 位置列表
    public List<PQObjectColor> colors;        // 颜色列表
}

public class PQMessageCenter
{
    private Queue<PQMsgObject> m_Msgs;
    /// <summary>
    /// Maps element IDs to objects, including IDs whose search found nothing, so each ID is
    /// searched only once.
    /// </summary>
    private Dictionary<int, GameObject> m_InvokeObjs;

    private GameObject m_rootGame;

    public PQMessageCenter()
    {
        m_Msgs = new Queue<PQMsgObject>();
        m_InvokeObjs = new Dictionary<int, GameObject>();
    }

    public GameObject RootGameObj
    {
        get
        {
            return m_rootGame;
        }

        set
        {
            m_rootGame = value;
        }
    }

    public void AddMsg(string strMsg)
    {
        var msgObject = JsonConvert.DeserializeObject<PQMsgObject>(strMsg);
        m_Msgs.Enqueue(msgObject);
    }



    public void InvokeMsg()
    {
        if (m_Msgs != null)
        {
            // Applies queued messages in arrival order, so a later message for the same element
            // overrides an earlier one within a frame.
            while( m_Msgs.Count != 0)
            {
                var msgObject = m_Msgs.Dequeue();
                // 对位置的处理
                if(msgObject.positions != null)
                {
                    for (int i = 0; i < msgObject.positions.Count; i++)
                    {
                        int nElemID = msgObject.positions[i].elemID;
                        GameObject objFind;
                        if (m_InvokeObjs.ContainsKey(nElemID))
                        {
                            objFind = m_InvokeObjs[nElemID];
                        }
                        else
                        {
                            objFind = FindGameObj(nElemID);
                            m_InvokeObjs[nElemID] = objFind;
                        }

                        // Unity's bool conversion is false for a null or destroyed object, so an
                        // ID with no matching element is skipped.
                        if (objFind == true)
                        {
                            float x = msgObject.positions[i].translation[0];
                            float y = msgObject.positions[i].translation[1];
                            float z = msgObject.positions[i].translation[2];
                            objFind.transform.localPosition = new Vector3(x, y, z);
                            objFind.transform.localRotation = msgObject.positions[i].rotation;
                                
                        }
                    }
                }

                // 对颜色的处理
                if (msgObject.colors != null)
                {
                    for (int i = 0; i < msgObject.colors.Count; i++)
                    {
                        int nElemID = msgObject.colors[i].elemID;
                        GameObject objFind;
                        if (m_InvokeObjs.ContainsKey(nElemID))
                        {
                            objFind = m_InvokeObjs[nElemID];
                        }
                        else
                        {
                            objFind = FindGameObj(nElemID);
                            m_InvokeObjs[nElemID] = objFind;
                        }
                        // 修改颜色
                        if (objFind == true)
                        {
                            // Every material on the renderer gets the same colour.
                            var materials = objFind.GetComponent<MeshRenderer>().materials;
                            foreach (var material in materials)
                            {
                                material.color = msgObject.colors[i].color;
                            }
                        }
                    }
                }

            }

        }

    }

    /// <summary>
    /// Searches only two levels: each direct child of the root, then that child's own children.
    /// Returns the first match in child order, or null.
    /// </summary>
    private GameObject FindGameObj(int i_elemID)
    {
        foreach(Transform trans in m_rootGame.transform)
        {
            GameObject curObj = trans.gameObject;
            PQVariable curVariable = curObj.GetComponent<PQVariable>();
            if(curVariable == true)
            {
                if(curVariable.ElementID == i_elemID)
                {
                    return curObj;
                }
            }
            if(trans.childCount > 0)
            {
                for(int i = 0; i < trans.childCount; i++)
                {
                    var childTrans = trans.GetChild(i);
                    var childObj = childTrans.gameObject;
                    var childVariable = childObj.GetComponent<PQVariable>();
                    if(childVariable == true)
                    {
                        if(childVariable.ElementID == i_elemID)
                        {
                            return childObj;
                        }
                    }
                }
            }
        }
        return null;
    }
}
