/*
 * When the player's root enters the trigger, at most once per limitTime seconds, it finds or loads
 * the UICinimaMessage. Only a copy it creates itself gets OnViewCinima forwarded to OnShowCinima,
 * which CinimaJob reaches through the static listCinimas.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class CinimaTrigger : MonoBehaviour
{
	private const string goNameMessage = "UICinimaMessage";

	public static List<CinimaTrigger> listCinimas = new List<CinimaTrigger>();

	// Quest trigger
	public UnityEvent OnShowCinima;

	public float limitTime = 30;

	private float lastTime;

	private UICinimaMessage m_UICinimaMessage;

	void OnEnable()
	{
		listCinimas.Add(this);
	}

	void OnDisable()
	{
		listCinimas.Remove(this);
	}

	void OnTriggerEnter (Collider c)
	{	if (c.transform.root == CharParameters.inst.transform) 
		{
			// A lastTime of 0 marks the first entry, so the cooldown does not block it.
			if((Time.time - lastTime >= limitTime) || lastTime == 0)
			{
				lastTime = Time.time;

				m_UICinimaMessage = FindObjectOfType<UICinimaMessage>();

				if (!m_UICinimaMessage)
				{
					UICinimaMessage showCinimeMessageGO = Resources.Load<UICinimaMessage>(goNameMessage);
					m_UICinimaMessage = Instantiate(showCinimeMessageGO);
					m_UICinimaMessage.gameObject.SetActive(true);
					m_UICinimaMessage.OnViewCinima.AddListener(OnShowCinimaFromMessage);
				}
			}
		}
	}

	private void OnShowCinimaFromMessage()
	{
		OnShowCinima.Invoke();
	}
}
