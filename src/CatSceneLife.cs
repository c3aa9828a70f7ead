/*
 * Plays a timed cutscene. Start hides the menu user panel, switches the player off, mutes the
 * MMusic audio source and parents an optional QuestUI copy under QuestPanel. Update calls Stop
 * after timeLife seconds, which undoes these steps and destroys the cutscene.
 */
using UnityEngine;

public class CatSceneLife : MonoBehaviour {
	public float timeLife = 28f;

	public GameObject QuestUI;

	private float startTime;

	public static CatSceneLife inst;

	private GameObject curUi;


	void Start () {
		// A negative timeLife ends the cutscene at once. Stop then skips restoring the player,
		// panel and music, because none of them were changed.
		if (timeLife < 0) {
			Stop ();
			return;
		}

		startTime = Time.time;

		if (GameMenu.Instance)
			GameMenu.Instance.userPanel.SetActive (false);

		if (GTAQuestSystem.inst)
			GTAQuestSystem.inst.PlayerSwitchOff ();

		GameObject QuestPanel = GameObject.Find ("QuestPanel");

		GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = false;

		if (QuestUI)
			curUi = GameObject.Instantiate (QuestUI);

		if (curUi)
			curUi.transform.SetParent (QuestPanel.transform);

		inst = this;
	}

	public void Stop()
	{
		if (timeLife >= 0) {
			GameMenu.Instance.userPanel.gameObject.SetActive (true);
			GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = true;
			if (GetComponentInChildren<PlayerPosMarker> ())
				GTAQuestSystem.inst.PlayerSwitchOnInPos (GetComponentInChildren<PlayerPosMarker> ().transform);
			else
				GTAQuestSystem.inst.PlayerSwitchOnInPos (null);
			
		}

		// Children marked DontDestroyCatSceneObject are detached so they outlive the Destroy
		// below.
		DontDestroyCatSceneObject[] objs = GetComponentsInChildren<DontDestroyCatSceneObject>();
		foreach (DontDestroyCatSceneObject o in objs)
			o.transform.SetParent(null);

		Destroy (gameObject);
		if (curUi)
			Destroy (curUi);
	}

	void Update () {
		if (Time.time > startTime + timeLife)
			Stop ();
	}
}
