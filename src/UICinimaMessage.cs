using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The cinema prompt; its view button calls ViewCinima.
/// </summary>
public class UICinimaMessage : MonoBehaviour {

	public UnityEvent OnViewCinima;

	public void ViewCinima()
	{
		OnViewCinima.Invoke ();
		Destroy (gameObject);
	}
}
