/*
 * Starts the persistent music on entry, then shows a loading overlay before loading the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningLevelManager : MonoBehaviour {

	public GameObject loadingGO;

    void Start () {
		MusicManager.Instance.Play ();
	}

	public void Play_OnClick() {
		loadingGO.SetActive (true);
		SceneManager.LoadScene ("Menu");
	}
}
