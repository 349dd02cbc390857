using UnityEngine;

public class lookAt : MonoBehaviour {

    public Transform objectToLook;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Vector3.up is world up, so the object stays upright while it turns toward the target.
        transform.LookAt(objectToLook, Vector3.up);
	}
}
