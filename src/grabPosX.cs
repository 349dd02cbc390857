/*
 * Each frame sets local x to the target's world x, keeps y and z, then adds offset.
 */
using UnityEngine;

public class grabPosX : MonoBehaviour
{

	public Transform objectToGrabX;
	public Vector3 offset = Vector3.zero;

	private void Update()
	{
		transform.localPosition = new Vector3(objectToGrabX.transform.position.x, transform.localPosition.y, transform.localPosition.z) + offset;
	}
}
