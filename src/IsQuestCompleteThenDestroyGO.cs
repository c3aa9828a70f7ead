/*
 * Destroys its object when any quest ends, whatever the result, as long as the component is
 * enabled.
 */
using UnityEngine;

public class IsQuestCompleteThenDestroyGO : MonoBehaviour {

	void OnEnable()
	{
		GTAQuestSystem.OnQuestCompleted += QuestComplete;
	}

	void OnDisable()
	{
		GTAQuestSystem.OnQuestCompleted -= QuestComplete;
	}

	void QuestComplete(bool result)
	{
		Destroy (this.gameObject);
	}
}
