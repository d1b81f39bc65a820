/*
 * Moves the camera around a target point using the mouse: right-drag orbits, the scroll wheel
 * changes distance, and middle-drag pans by moving CenObj. Each frame it places the camera
 * Distance units behind the target along the current rotation and keeps it at or above y = 0.
 * While the middle button is held, CenObj moves with the mouse. On release its position is copied
 * into CameraTargetPosition, so later orbits and zooms centre on the new point.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform CenObj;

    // 鼠标滑动操作设置
    int MouseWheelSensitivity = 6;    // 设置鼠标缩放灵敏度
    int MouseZoomMin = 1;             // 设置摄像机跟随目标的最近距离
    int MouseZoomMax = 20;             // 设置摄像机跟随目标的最远距离

    float moveSpeed = 10.0f;
    float x;
    float y;

    float xSpeed = 250.0f;         // 设置x轴旋转速度
    float ySpeed = 120.0f;         // 设置y轴旋转速度
    int yMinLimit = -360;           // 设置y轴转动最小值
    int yMaxLimit = 360;          // 设置y轴转动最大值
    float Distance = 10;          // 设置Camera和目标之间距离保持为10

    Vector3 targetOnScreenPosition;

    Quaternion storeRotation;
    Vector3 CameraTargetPosition;
    Vector3 initPosition;

    void Start()
    {
        InitCameraPos();
        CameraTargetPosition = CenObj.position;
    }


    void InitCameraPos()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        storeRotation = Quaternion.Euler(y, x, 0);
    }


    Vector3 cameraX;
    Vector3 cameraY;
    Vector3 cameraZ;
    Vector3 initScreenPos;
    Vector3 curScreenPos;

    void Update()
    {
        // Rereading x and y from the transform each frame means a rotation set elsewhere, such as
        // by a view button, becomes the start of the next drag.
        InitCameraPos();
        if (Input.GetMouseButton(1))
        {
            // The 0.02 factor turns mouse movement into degrees: a mouse X delta of 1 turns the
            // yaw by 250 × 0.02 = 5 degrees.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            //限制y轴的角度
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            storeRotation = Quaternion.Euler(y, x, 0);
            // Rotating (0, 0, -Distance) places the camera behind the target on its view axis.
            // With no rotation, Distance 10 and the target at the origin, it lands at (0, 0, -10).
            Vector3 pos = storeRotation * new Vector3(0.0f, 0.0f, -Distance) + CameraTargetPosition;
            transform.rotation = storeRotation;
            if (pos.y < 0)
            {
                pos.y = 0;
            }
            transform.position = pos;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // Scrolling subtracts only while Distance is inside the range, then both checks clamp
            // it. A scroll value of 0.1 with sensitivity 6 takes Distance from 10 to 9.4.
            if (Distance >= MouseZoomMin && Distance <= MouseZoomMax)
            {
                Distance -= Input.GetAxis("Mouse ScrollWheel") * MouseWheelSensitivity;
            }
            if (Distance < MouseZoomMin)
            {
                Distance = MouseZoomMin;
            }
            if (Distance > MouseZoomMax)
            {
                Distance = MouseZoomMax;
            }
            Vector3 position = storeRotation * new Vector3(0.0f, 0.0f, -Distance) + CameraTargetPosition;
            transform.position = position;
        }

        if (Input.GetMouseButtonDown(2))
        {
            cameraX = transform.right;
            cameraY = transform.up;
            cameraZ = transform.forward;
            initScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetOnScreenPosition.z);
            targetOnScreenPosition = Camera.main.WorldToScreenPoint(CameraTargetPosition);
            initPosition = CameraTargetPosition;
        }
        if (Input.GetMouseButton(2))
        {
            curScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetOnScreenPosition.z);
            // The pan moves 0.01 world units per pixel along the right and up axes captured at
            // press, opposite to the mouse. Dragging 100 pixels right shifts CenObj 1 unit toward
            // the camera's left.
            CenObj.position = initPosition - 0.01f * ((curScreenPos.x - initScreenPos.x) * cameraX + (curScreenPos.y - initScreenPos.y) * cameraY);
            Vector3 pos = storeRotation * new Vector3(0.0f, 0.0f, -Distance) + CenObj.position;
            if (pos.y < 0)
            {
                pos.y = 0;
            }
            transform.position = pos;
        }
        if (Input.GetMouseButtonUp(2))
        {
            CameraTargetPosition = CenObj.position;
        }
    }


    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it; -400 becomes -40 before the clamp.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }


    private void testScreenToWorldPoint()
    {
        Vector3 sc = Camera.main.WorldToScreenPoint(CameraTargetPosition);
    }
}
