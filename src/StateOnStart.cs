using UnityEngine;

public class StateOnStart : MonoBehaviour {

    public bool isActiveOnStart = true;

    // Use this for initialization
    void Awake () {
        // Awake does not run on an inactive object, so in practice this only deactivates objects
        // when the flag is false.
        gameObject.SetActive(isActiveOnStart);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
