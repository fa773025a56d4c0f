using UnityEngine;

public class Resolution : MonoBehaviour
{

	// Use this for initialization
	void Awake()
	{
		Camera mainCamera = gameObject.GetComponent<Camera>();
		// Forces a 16:9-style width-to-height ratio of 1.78 on this camera, whatever the screen's
		// real shape.
		mainCamera.aspect = 1.78f; //设定屏幕比例（宽/高）
	}
}
