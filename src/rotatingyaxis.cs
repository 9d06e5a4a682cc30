using UnityEngine;

public class rotatingyaxis : MonoBehaviour {

	float x;


	// Update is called once per frame
	void Update () {

		// The spin is 0.5 degrees per frame, so its speed depends on frame rate: 30 degrees a
		// second at 60 fps.
		this.transform.eulerAngles = new Vector3(0f, x, 0f);
		x += 0.5f;

	}
}
