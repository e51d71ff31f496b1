// Small working replacement for the engine's standard-asset SmoothFollow script: each frame it moves
// its object to a point above and behind the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void Update()
	{
		if (target == null) return;
		transform.position = target.position + new Vector3(0, height, -distance);
	}
}
