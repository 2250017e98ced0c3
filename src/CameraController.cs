/*
 * Each frame eases the camera toward the shared static targetPosition and its background colour
 * from StartColor toward TargetColor, both with SmoothDamp over 0.25 seconds.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public static Vector3 targetPosition;

    public Color StartColor;
    public Color TargetColor;

    Vector3 vel;
    Vector3 colVel;

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(transform.position != targetPosition)
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref vel, 0.25f);

        if (StartColor != TargetColor) {
            Vector3 newColorVector = Vector3.SmoothDamp(new Vector3(StartColor.r, StartColor.g, StartColor.b), new Vector3(TargetColor.r, TargetColor.g, TargetColor.b), ref colVel, 0.25f);
            // StartColor holds the current colour; the three-argument constructor sets alpha to 1.
            StartColor = new Color(newColorVector.x, newColorVector.y, newColorVector.z);
            GetComponent<Camera>().backgroundColor = StartColor;
        }
	}
}
