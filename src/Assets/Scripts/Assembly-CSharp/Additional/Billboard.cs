/*
 * Turns this object toward the main camera each frame and scales it with depth so it keeps a
 * roughly constant size on screen.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	Camera cam;
	public float size = 1;
	
	void Start()
	{
		cam = Camera.main;
	}
	
	void LateUpdate()
	{
		if(cam == null)
		{
			cam = Camera.main;
		}

		transform.LookAt(cam.transform, cam.transform.up);
		transform.localScale = (Vector3.one * CalculateGizmoScale(transform.position)) * size;
		
		var eulerAngles = transform.localRotation.eulerAngles;
		transform.localRotation = Quaternion.Euler(eulerAngles);
	}

	private float CalculateGizmoScale(Vector3 pos)
	{
		var z = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
		var pixelWidth = cam.pixelWidth;
		var pixelHeight = cam.pixelHeight;
		// Example: at 1920x1080 the pixel diagonal is about 2203, and at 60 degrees tan is about
		// 1.73, giving about 3815. At depth 10 the scale is 10 / 3815 * 100, about 0.26, before
		// multiplying by size.
		var frustumHeight = (Mathf.Sqrt(pixelWidth*pixelWidth+pixelHeight*pixelHeight) * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad)); 
		return Mathf.Max(0.0001f, z / frustumHeight * 100);
	}
}
