// The engine's part of loading a scene: each scene's objects built in code, wired as the scene would wire them.
// Plain objects only: no scene file, art or sound.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static MusicManager music;
    public static OpeningLevelManager opening;
    public static MenuManager menu;
    public static SkiSharkBilling billing;
    public static ScoreManager scores;
    public static ScrollingBackground background;

    public static void BuildOpening()
    {
        // Every build makes a new Music object. J2 expects a kept earlier one to stay
        // MusicManager.Instance and this one to end up deactivated.
        music = Music();
        opening = new GameObject("OpeningLevelManager").AddComponent<OpeningLevelManager>();
        opening.loadingGO = Hidden("Loading");
    }

    public static void BuildMenu()
    {
        music = Music();

        // AddComponent runs Awake at once, but Start waits for the next Time.Frame, so the fields
        // set below are in place before any Start reads them.
        menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        menu.mainCanvasGO = new GameObject("MainCanvas");
        menu.shopCanvasGO = Hidden("ShopCanvas");
        menu.loadingCanvasGO = Hidden("LoadingCanvas");
        menu.crystalsCountMainMenu = Label("CrystalsCountMainMenu");
        menu.crystalsCountShop = Label("CrystalsCountShop");

        billing = new GameObject("SkiSharkBilling").AddComponent<SkiSharkBilling>();
        billing.unlockFor1000LabelNightLevel = new GameObject("UnlockFor1000NightLevel");
        billing.unlockFor1000LabelExtraTimeLevel = new GameObject("UnlockFor1000ExtraTimeLevel");
        billing.unlockFor1000LabelExtraLifeLevel = new GameObject("UnlockFor1000ExtraLifeLevel");
        billing.unlockFor2000LabelExtraLifeNightLevel = new GameObject("UnlockFor2000ExtraLifeNightLevel");
        billing.unlockFor4000LabelExtraTimeBirds = new GameObject("UnlockFor4000ExtraTimeBirds");
        billing.haveNotEnoughtCrystalsGO = Hidden("HaveNotEnoughCrystals");
        // The billing component shares the menu's canvas objects, so its clicks and the menu's act
        // on the same objects.
        billing.mainMenuCanvasGO = menu.mainCanvasGO;
        billing.loadingCanvasGO = menu.loadingCanvasGO;

        scores = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        scores.weeklyScoreLabel = Label("WeeklyScore");
        scores.allTimeScoreLabel = Label("AllTimeScore");

        background = new GameObject("ScrollingBackground").AddComponent<ScrollingBackground>();
        // The two backgrounds start one span apart: Background1 at y 0 and Background2 at y -10,
        // the start position, with the end at 10.
        background.startYPos = -10f;
        background.endYPos = 10f;
        background.backgroundTr1 = new GameObject("Background1").transform;
        background.backgroundTr2 = new GameObject("Background2").transform;
        background.backgroundTr2.position = new Vector3(0f, -10f, 0f);
    }

    static MusicManager Music()
    {
        GameObject go = new GameObject("Music");
        // The AudioSource is added before MusicManager, so an Awake that looks up the AudioSource
        // already finds it.
        go.AddComponent<AudioSource>();
        return go.AddComponent<MusicManager>();
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }
}
