/*
 * Runs numbered exercises, each sliding two markers to the x values of one MinMax entry. Update
 * checks both markers' child triggers and shows the next-exercise button once both have stayed
 * true for more than two seconds. levelUp only raises the index, so StartExercice must be called
 * again to load it; past the last entry the end event fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExerciceBielleManivelle : MonoBehaviour
{

	public GameObject PointMin;
	public GameObject PointMax;
	public GameObject BtnExoSuivant;
	public Vector2[] MinMax = new Vector2[2];
	private int exerciceEnCours = 1;
	private float counterNextLevel;
	private bool startCount;

	public List<Checkbox> Checkboxes;

	public UnityEngine.Events.UnityEvent FinDePartie;

	// Use this for initialization
	void Start()
	{
		PointMin.transform.localPosition = new Vector3(0, PointMin.transform.localPosition.y, PointMin.transform.localPosition.z);
		PointMax.transform.localPosition = new Vector3(0, PointMin.transform.localPosition.y, PointMin.transform.localPosition.z);

		StartExercice();
	}

	public void StartExercice()
	{
		// exerciceEnCours counts from 1, so exercise 1 reads MinMax[0]; with two entries, exercise
		// 3 ends the game.
		int choix = exerciceEnCours -1;

		if(choix < MinMax.Length)
		{
			startCount = false;
			counterNextLevel = 0;

			iTween.MoveTo(PointMin, iTween.Hash("x", -MinMax[choix].x, "islocal", true));
			iTween.MoveTo(PointMax, iTween.Hash("x", -MinMax[choix].y, "islocal", true));
		}
		else
		{
			FinDePartie.Invoke();
			endGame();
		}
	}

	void endGame()
	{
	}

	public void levelUp()
	{
		print("level up");
		exerciceEnCours++;
	}

	// Update is called once per frame
	void Update()
	{
		if(PointMin.GetComponentInChildren<Trigger_Change_Texture>().getStatut() && PointMax.GetComponentInChildren<Trigger_Change_Texture>().getStatut() )
		{
			startCount = true;
		}
		else
		{
			startCount = false;
		}

		if(startCount)
		{
			counterNextLevel += Time.deltaTime;
		}
		else
		{
			counterNextLevel = 0.0f;
		}


		if(counterNextLevel > 2)
		{
			BtnExoSuivant.SetActive(true);
		}
	}
}
