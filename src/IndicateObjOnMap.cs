/*
 * While enabled, binds this object to the first minimap mark that has no target, and frees that
 * mark on disable or destroy; if no mark is free, nothing is shown.
 */
using UnityEngine;

public class IndicateObjOnMap : MonoBehaviour {

	MiniMapMark mark;

	public MiniMapMark Mark
	{
		get 
		{
			return mark;
		}
	}

	void OnEnable()
	{
		SetMarks ();
	}

	void OnDisable()
	{
		if(mark != null)
			mark.target = null;
	}

	void OnDestroy()
	{
		if(mark != null)
			mark.target = null;
	}

	void SetMarks()
	{
		MiniMapMark[] marks = GameObject.FindObjectsOfType<MiniMapMark> ();

		foreach (MiniMapMark m in marks) {
			if (m.target == null) {
				m.target = transform;
				mark = m;
				return;
			}
		}
	}
}
