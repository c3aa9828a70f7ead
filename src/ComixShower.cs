using UnityEngine;

/// <summary>
/// Static access point that activates the comic object on start.
/// </summary>
public class ComixShower : MonoBehaviour {

	public static ComixShower Instance;
	public GameObject comix;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		ShowComix ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void ShowComix()
	{
		comix.SetActive (true);
	}
}
