/*
 * Holds the menu screens and starts the shared audio. Start finds label_screen and Sound, sets the
 * listener volume to full and starts background music. startGame plays a click and hands off from
 * the given screen to MainScene through label_screen. openMenu activates one screen chosen by
 * number.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scene_menu : MonoBehaviour
{
    public GameObject MainScene;

    public GameObject SettingsScene;

    public GameObject ZoneSelectScene;

    public GameObject HelpScene;

    public GameObject GarageScene;

    public GameObject GetCoinsScene;

    public GameObject RateScene;

    public GameObject RecordScene;

    public GameObject RemoveAdsScene;

    private Sound mSound;

    private label_screen LoadingScene;

    private Color[] menuColor;

    public scene_menu()
    {
        // Ten colors: two alternating pairs of light and dark red, followed by six pure reds.
        menuColor = new Color[]
        {
            new Color(1, 0.26f, 0.26f, 1),
            new Color(0.61f, 0, 0, 1),
            new Color(1, 0.26f, 0.26f, 1),
            new Color(0.61f, 0, 0, 1),
            new Color(1, 0, 0, 1),
            new Color(1, 0, 0, 1),
            new Color(1, 0, 0, 1),
            new Color(1, 0, 0, 1),
            new Color(1, 0, 0, 1),
            new Color(1, 0, 0, 1)
        };
    }

    public virtual void Start()
    {
        LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;

        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;

        AudioListener.volume = 1;

        mSound.playSoundFon(1);
    }

    public virtual void startGame(GameObject ThisScene)
    {
        mSound.playButtonSound(1);

        LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneStart(ThisScene, MainScene));
    }

    public virtual void openMenu(int scene)
    {
        // Codes 1–5 map to Main, Settings, Help, Garage and ZoneSelect; any other value activates
        // nothing.
        if (scene == 1)
            MainScene.SetActiveRecursively(true);
        else if (scene == 2)
            SettingsScene.SetActiveRecursively(true);
        else if (scene == 3)
            HelpScene.SetActiveRecursively(true);
        else if (scene == 4)
            GarageScene.SetActiveRecursively(true);
        else if (scene == 5)
            ZoneSelectScene.SetActiveRecursively(true);
    }
}
