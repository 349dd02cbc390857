/*
 * Scales an object in with an iTween ease when it opens and toward a target scale when it closes,
 * using the serialized scale, duration and ease settings. Awake starts it at zero scale, and each
 * enable runs Open through OnEnable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ApparitionInterface : MonoBehaviour
{
	[Header("On Start")]
	[SerializeField]
	private Vector3 startTargetScale;
	[SerializeField]
	private iTween.EaseType StartType = iTween.EaseType.easeOutBack;
	[SerializeField]
	private float startTime = 0.5f;
	[Header("On End")]
	[SerializeField]
	private Vector3 endTargetScale = Vector3.zero;
	[SerializeField]
	private iTween.EaseType endType = iTween.EaseType.easeInBack;
	[SerializeField]
	private float endTime = 0.5f;

	public void Open()
	{
		// Resetting to zero makes each opening grow from nothing to startTargetScale; if the
		// object was inactive, the SetActive below triggers OnEnable, which calls Open once more.
		transform.localScale = Vector3.zero;

		if (!transform.gameObject.activeInHierarchy)
		{
			transform.gameObject.SetActive (true);
		}


		iTween.ScaleTo(
			this.gameObject,
			iTween.Hash(
				"scale", 
				startTargetScale,
				"time",
				startTime,
				"easeType",
				StartType.ToString()));
	}

	public void Close()
	{
		iTween.ScaleTo(
			this.gameObject,
			iTween.Hash(
				"scale", 
				endTargetScale,
				"time",
				endTime,
				"easeType",
				endType.ToString()));
		transform.gameObject.SetActive (false);
	}

	void Awake()
	{
		transform.localScale = Vector3.zero;
	}
	void OnEnable()
	{
		Open ();
	}
}
