/*
 * Completes the parent quest once the player has stood inside this trigger for time seconds;
 * leaving resets the countdown and clears the text.
 */
using UnityEngine;

public class HoldThePos : MonoBehaviour {

	public float time;
	TextMesh tm;

	float maxTime;
	bool stay;

	void Start()
	{
		maxTime = time;
		tm = transform.parent.GetComponentInChildren<TextMesh> ();
		if (tm) {
			tm.text = string.Empty;
		}
	}

	void Update () {
		if (stay) {
			time -= Time.deltaTime;
			if (time < 0) {
				GetComponentInParent<BaseQuest> ().Completed (true);
			}

			// отображение
			if (tm) {
				// Shows the whole seconds left, truncated; the 180 degree turn after LookAt keeps
				// the text from reading backwards.
				tm.text = string.Empty + (int)time;
				tm.transform.LookAt (Camera.main.transform);
				tm.transform.Rotate (transform.up, 180);
			}
		}
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.GetComponent<CharParameters> ()) {
			stay = true;
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (c.GetComponent<CharParameters> ()) {
			time = maxTime;
			stay = false;
			if (tm) {
				tm.text = string.Empty;
			}
		}
	}
}
