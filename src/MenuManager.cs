/*
 * Switches the menu scene between the main, shop and loading canvases, and starts the normal
 * level. Awake publishes the instance so that the billing code can fall back to its two crystal
 * labels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

	public static MenuManager Instance;

	public GameObject mainCanvasGO;
	public GameObject shopCanvasGO;
	public GameObject loadingCanvasGO;

	public Text crystalsCountMainMenu;
	public Text crystalsCountShop;

    void Awake()
    {
        Instance = this;
    }

    public void OpenShop_OnClick() {
		mainCanvasGO.SetActive (false);
		shopCanvasGO.SetActive (true);
        // Refreshes the crystal labels through the billing singleton, so one must already exist in
        // this scene.
        SkiSharkBilling.Instance.UpdateCrystalsCountLabels();
	}

	public void BackToMain_OnClick() {
		shopCanvasGO.SetActive (false);
		mainCanvasGO.SetActive (true);
        SkiSharkBilling.Instance.UpdateCrystalsCountLabels();
	}

	public void PlayNormal_OnCLick() {
		mainCanvasGO.SetActive (false);
		loadingCanvasGO.SetActive (true);
		SceneManager.LoadScene ("NormalLevel");
	}

}
