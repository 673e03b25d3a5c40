/*
 * Works through the Objectives array one at a time. The mission advances when MissionManager
 * reports zero objective flags and the current objective is active, then calls Run once on the new
 * objective. Passing the last objective shows a finished message. Losing every protected objective
 * shows Game Over at half speed and then reloads level 1.
 */
using System;
using UnityEngine;

[Serializable]
public class Mission : MonoBehaviour
{
	public GameObject PUMessage;
	public GameObject[] Objectives;
	public int time;
	private MissionManager MissionMgr;
	public int currentObjective;
	public bool nextObjective;
	public bool activateObjective;
	public bool GameOver;
	public bool EndMission;
	public Mission()
	{
		activateObjective = true;
	}

	public virtual void Start()
	{
		MissionMgr = (MissionManager)FindObjectOfType(typeof(MissionManager));
	}

	/// <summary>
	/// Order matters: game-over check, then objective advance, then running whichever objective
	/// became current. After a game over the objectives no longer advance, so the mission cannot
	/// also end as won.
	/// </summary>
	public virtual void Update()
	{
		CheckProtectedObjectives();
		if (!GameOver)
		ObjectiveTransition();
		// activateObjective starts true, so the first objective runs on the first frame. The bound
		// check keeps Run from being called after the last objective.
		if (activateObjective && currentObjective < Objectives.Length)
		{
			Objective objective = (Objective)Objectives[currentObjective].GetComponent(typeof(Objective));
			objective.Run();
			activateObjective = false;
		}
	}

	public virtual void ObjectiveTransition()
	{
		if (currentObjective == Objectives.Length && !EndMission)
		{
			EndMission = true;
			MisionCumplida();
		}
		// When currentObjective equals the array length, EndMission is set first, which makes
		// CheckObjectiveState skip indexing past the end.
		CheckObjectiveState();
	}

	public virtual void CheckObjectiveState()
	{
		if (!EndMission)
		{
			Objective objective = (Objective)Objectives[currentObjective].GetComponent(typeof(Objective));
			if (MissionMgr.ObejctiveFlags == 0 && objective.isActiveBool)
			{
				// Setting activateObjective makes the next Update call Run on the new objective
				// exactly once.
				currentObjective += 1;
				activateObjective = true;
			}
		}
	}

	public virtual void ObjetivoCumplido()
	{
		GameObject PUM = (GameObject)Instantiate(PUMessage, transform.position, transform.rotation);
		PopUpMessage popUpMessage = (PopUpMessage)PUM.GetComponent(typeof(PopUpMessage));
	}

	public virtual void MisionCumplida()
	{
		GameObject PUM = (GameObject)Instantiate(PUMessage, transform.position, transform.rotation);
		PopUpMessage popUpMessage = (PopUpMessage)PUM.GetComponent(typeof(PopUpMessage));
		popUpMessage.setMessage("\n" + "Congratulation! Mission Finished." + "\n");
	}

	public virtual bool GetMissionState()
	{
		return EndMission;
	}

	public virtual void CheckProtectedObjectives()
	{
		if (MissionMgr.ProtectedObjectives == 0)
		{
			GameOver = true;
		}
	}

	public virtual void OnGUI()
	{
		if (GameOver)
		{
			// time counts OnGUI calls rather than seconds, and OnGUI can run several times per
			// frame. The 400-call wait before reloading therefore varies with frame rate.
			time++;
			Time.timeScale = 0.5f;
			GUI.Label(new Rect(Screen.width / 2 - 20, Screen.height / 2 - 10, 300, 200), "Game Over!");
			if (time >= 400)
			{
				// Full speed again, so the next level does not run at half speed.
				Time.timeScale = 1;
				Application.LoadLevel(1);
			}
		}
	}
}
