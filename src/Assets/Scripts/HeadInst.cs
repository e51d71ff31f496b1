/*
 * Start parents this object under the scene object named head_bone, then applies the inspector
 * values as bone-relative position, rotation and scale.
 */
using UnityEngine;

public class HeadInst : MonoBehaviour {
	
	GameObject head;
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;
	
	void Start () {
		head = this.gameObject;
		
		Transform head_Bone = GameObject.Find("head_bone").transform;
		
		head.transform.parent = head_Bone;
		head.transform.localPosition = localPosition;
		head.transform.localRotation = localRotation;
		head.transform.localScale = localScale;
		
	}
}
