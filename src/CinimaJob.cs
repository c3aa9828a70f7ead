using UnityEngine;

/// <summary>
/// Completes the owning quest whenever any enabled CinimaTrigger fires its event.
/// </summary>
public class CinimaJob : MonoBehaviour {

	void OnEnable()
	{
		// Only triggers already enabled when this runs are subscribed; later ones are not.
		foreach(CinimaTrigger ct in CinimaTrigger.listCinimas)
		{
			ct.OnShowCinima.AddListener(OnShowCinimа);
		}
	}

	void OnDisable()
	{
		foreach(CinimaTrigger ct in CinimaTrigger.listCinimas)
		{
			ct.OnShowCinima.RemoveListener(OnShowCinimа);
		}
	}
	
	void OnShowCinimа()
	{
		if(GetComponent<BaseQuest>())
			GetComponent<BaseQuest>().Completed(true);
		else
			GetComponentInParent<BaseQuest>().Completed(true);
	}
}
