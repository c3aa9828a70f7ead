/*
 * Shows a comic strip while time and the MMusic source are paused. Each left click advances to the
 * next sprite and its localized text. After the last one, EndComix saves the shown flag in
 * PlayerPrefs, resumes time and music and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComixScript : MonoBehaviour {

	public GameObject back;
	public Image comixImage;
	public Text comixText;
	public Sprite[] comixSprites;
	public string[] comixTexts;

	private int currentComixID;

	private AudioSource aS;

	private bool comixShown;

	void Start () {
		aS = GameObject.Find ("MMusic").GetComponent<AudioSource> ();
		aS.Stop ();
		Time.timeScale = 0;

		LoadComix ();
		if (comixShown)
			EndComix ();

		// Starts at -1 so the first NextComix shows index 0; with no sprites it ends straight
		// away.
		currentComixID = -1;
		NextComix ();
	}


	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			NextComix ();
		}
	}

	private void SaveComix()
	{
		int flag = comixShown ? 1 : 0;
		PlayerPrefs.SetInt("ComisShown", flag);
	}

	private void LoadComix()
	{
		comixShown = PlayerPrefs.GetInt("ComisShown", 0) == 1;
	}

	private void NextComix()
	{
		currentComixID++;
		if(currentComixID >= comixSprites.Length)
		{
			EndComix();
			return;
		}

		comixImage.sprite = comixSprites[currentComixID];
		comixText.text = XLocalization.Get(comixTexts[currentComixID]);
	}

	private void EndComix()
	{
		comixShown = true;
		SaveComix();
		Time.timeScale = 1;
		aS.Play ();
		Destroy (gameObject);
	}

	public void ShowComix()
	{
		back.SetActive (true);
	}
}
