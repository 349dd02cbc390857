/*
 * Collapses a border object. unlock scales its first child's height to zero, then scales the
 * object itself after a 0.5 s delay. desactivate hides each one when its tween finishes.
 */
using UnityEngine;

public class TOP_verrou_ctrl : MonoBehaviour {

    public GameObject bordureFront;
    public GameObject bordureLeft;
    public GameObject bordureRight;
    public GameObject bordureBack;

   

    // Use this for initialization
    void Start () {
            
    }
	
	// Update is called once per frame
	void Update () {
		

	}

    void unlock(GameObject obj)
    {
        iTween.ScaleTo(obj.transform.GetChild(0).gameObject, iTween.Hash("y", 0, "onComplete", "desactivate", "onCompleteTarget", this.gameObject, "oncompleteparams", obj.transform.GetChild(0).gameObject));
        // The delay lets the child shrink first.
        iTween.ScaleTo(obj, iTween.Hash("y", 0,"delay",0.5f, "onComplete", "desactivate", "onCompleteTarget", this.gameObject, "oncompleteparams", obj));

    }

    void desactivate(GameObject obj)
    {
        obj.SetActive(false);
    }

    
}
