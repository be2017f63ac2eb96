using UnityEngine;

public class CameraFollow : MonoBehaviour{

	private float followSpeed;
	public Vector3 offset;
	public Transform target;

	public float speed = 1.0f;
	private void Start() {
		followSpeed = 0.0f;
	}
	private void LateUpdate() {
		if (target == null)
			return; // Don't do anything if there is no target

		// Each frame closes 0.5% of the gap to speed, so the ramp counts frames, not seconds.
		followSpeed = Mathf.Lerp(followSpeed, speed, 0.005f);   /*Camera will be slower at first but it will increase up to the standard speed and stays on->
																 *speed*Time.deltaTime*/
		Vector3 targetPos = target.position;    //savng leaders current position

		// Camera x settles at offset.x, whatever the target's x.
		targetPos.x = 0.0f;//To not move our camera in x axis

		// Set new position to camera    
		transform.position = Vector3.Lerp(transform.position, targetPos + offset, followSpeed * Time.deltaTime);
	}

}
