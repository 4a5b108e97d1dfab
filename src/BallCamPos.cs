/*
 * Each frame puts this object at x zero, at yObj's height in parent space and at zObj's local
 * depth.
 */
using UnityEngine;

public class BallCamPos : MonoBehaviour {

	public Transform zObj;
	public Transform yObj;
	
	void Start(){}

	void Update(){
		transform.localPosition = new Vector3(0,transform.parent.InverseTransformPoint(yObj.position).y,zObj.localPosition.z);
	}
}
