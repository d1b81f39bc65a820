using UnityEngine;

/// <summary>
/// Marks a model node with the element ID that live messages refer to.
/// </summary>
public class PQVariable : MonoBehaviour
{
    public int ElementID;     // 构件ID
    public int RoDataType;    // 数据类型

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
