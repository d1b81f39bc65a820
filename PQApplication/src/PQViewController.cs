/*
 * Returns the main camera to preset views. Start stores the camera's starting pose; each view
 * restores that pose first, then turns the camera around the world origin. Top turns 90 degrees
 * about X, left and right turn 90 and -90 about Y, and back turns 180 about Y. Only the first
 * object tagged MainCamera is used.
 */
using UnityEngine;

public class PQViewController : MonoBehaviour
{

    Vector3 position;
    Quaternion rotation;

    // Start is called before the first frame update
    void Start()
    {
        GameObject[] mainCam = GameObject.FindGameObjectsWithTag("MainCamera");
        position = mainCam[0].transform.position;
        rotation = mainCam[0].transform.rotation;
    }


    public void OnTopVIew()
    {
        OnFrontVIew();
        GameObject[] mainCam = GameObject.FindGameObjectsWithTag("MainCamera");
        // Rotating around the origin moves and turns the camera together, so it keeps facing the
        // same way relative to the origin.
        mainCam[0].transform.RotateAround(Vector3.zero, Vector3.right, 90);
    }

    public void OnFrontVIew()
    {
        // 计算位置
        GameObject[] mainCam = GameObject.FindGameObjectsWithTag("MainCamera");
        float x = position[0];
        float y = position[1];
        float z = position[2];
        mainCam[0].transform.localPosition = new Vector3(x, y, z);
        // 角度保持与初始角度相同
        mainCam[0].transform.localRotation = rotation;
    }

    public void OnLeftVIew()
    {
        OnFrontVIew();
        GameObject[] mainCam = GameObject.FindGameObjectsWithTag("MainCamera");
        mainCam[0].transform.RotateAround(Vector3.zero, Vector3.up, 90);
    }

    public void OnRightVIew()
    {
        OnFrontVIew();
        GameObject[] mainCam = GameObject.FindGameObjectsWithTag("MainCamera");
        mainCam[0].transform.RotateAround(Vector3.zero, Vector3.up, -90);
    }

    public void OnBackVIew()
    {
        OnFrontVIew();
        GameObject[] mainCam = GameObject.FindGameObjectsWithTag("MainCamera");
        mainCam[0].transform.RotateAround(Vector3.zero, Vector3.up, 180);
    }
}
