// Ski Shark's start: plays Unity's part on the stand-ins. It loads each scene, builds its objects,
// runs frames and clicks the buttons, printing after each step what a player would see.
using System;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;

// LoadScene only records the name. This zero-length frame finishes the load and destroys every
// object not kept, so the scene's objects must be built after it.
SceneManager.LoadScene("Opening");
Time.Frame(0f);
Scenes.BuildOpening();
Time.Frame(0.02f);
Show("Opening, first frame");
Scenes.opening.Play_OnClick();
Show("Play_OnClick");
// A scene load that the click asked for completes at the start of this frame.
Time.Frame(0.02f);

// The score is written before the menu is built, so it is already in PlayerPrefs when the menu's
// components start on the first frame below.
PlayerPrefs.SetInt("LastScore", 120);
Scenes.BuildMenu();
for (int i = 0; i < 3; i++) Time.Frame(0.5f);
Show("Menu, three frames");
Scenes.menu.OpenShop_OnClick();
Show("OpenShop_OnClick");
Scenes.billing.PressBuyCrystalsBtn(1000);
Show("PressBuyCrystalsBtn(1000)");
Scenes.menu.BackToMain_OnClick();
Show("BackToMain_OnClick");
Scenes.billing.Buy_NightLevel_OnClick();
Show("Buy_NightLevel_OnClick");
Scenes.billing.NotEnoughtCrystalsOK_OnClick();
Show("NotEnoughtCrystalsOK_OnClick");
Scenes.billing.Quit();
Show("Quit");
Scenes.menu.PlayNormal_OnCLick();
Show("PlayNormal_OnCLick");
Time.Frame(0.02f);
Show("next frame");

static void Show(string step)
{
    AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
    string scene = SceneManager.GetActiveScene().name;
    string line = $"{step,-30} scene {scene}, music {(music.isPlaying ? "playing" : "stopped")} at {music.volume}";
    // Scenes keeps the last-built objects of each scene, so their fields are read only for the
    // scene that is active.
    if (scene == "Opening")
    {
        line += $", loading {Shows(Scenes.opening.loadingGO)}";
    }
    if (scene == "Menu")
    {
        line += $", main {Shows(Scenes.menu.mainCanvasGO)}, shop {Shows(Scenes.menu.shopCanvasGO)}, loading {Shows(Scenes.menu.loadingCanvasGO)}"
            + $", crystals {Scenes.menu.crystalsCountMainMenu.text}/{Scenes.menu.crystalsCountShop.text}"
            + $", best {Scenes.scores.allTimeScoreLabel.text}, weekly {Scenes.scores.weeklyScoreLabel.text}"
            + $", backgrounds y {Scenes.background.backgroundTr1.position.y}/{Scenes.background.backgroundTr2.position.y}, billing {(BillingService.Running ? "on" : "off")}";
    }
    Console.WriteLine(line);
}

static string Shows(GameObject go)
{
    return go.activeSelf ? "shown" : "hidden";
}
