/*
 * Completes the BaseQuest on this object, or else on a parent, when a CinimaTrigger fires
 * OnShowCinima. Only triggers already in listCinimas at OnEnable are subscribed.
 */
using UnityEngine;

public class CinimaJob : MonoBehaviour {

	void OnEnable()
	{
		foreach(CinimaTrigger ct in CinimaTrigger.listCinimas)
		{
			ct.OnShowCinima.AddListener(OnShowCinima);
		}
	}

	void OnDisable()
	{
		foreach(CinimaTrigger ct in CinimaTrigger.listCinimas)
		{
			ct.OnShowCinima.RemoveListener(OnShowCinima);
		}
	}
	
	void OnShowCinima()
	{
		if(GetComponent<BaseQuest>())
			GetComponent<BaseQuest>().Completed(true);
		else
			GetComponentInParent<BaseQuest>().Completed(true);
	}
}
