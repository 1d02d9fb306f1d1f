/*
 * Keeps this object at MainCamera's position every frame and converts screen points to world
 * points through this object's own Camera.
 */
using UnityEngine;

public class PositionCamera : MonoBehaviour
{
    GameObject MainCam = null;
    // Use this for initialization
    void Start()
    {
        this.MainCam = GameObject.Find("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = this.MainCam.transform.position;
    }

    public Vector3 GetWorldPos(Vector3 TapPos)
    {
        return this.camera.ScreenToWorldPoint(TapPos);
    }
}
