/*
 * Drives one play session from the command line: it loads saved progress, builds the menu, plays
 * through the tutorial if the first Play press lands in level 1, buys and picks a train, and
 * starts the route. It then works the doors and the speed lever between the two stations, printing
 * the game's state after each step. Each press is followed by Host.Frame or Host.Run so that
 * loads, Start and Update happen before the next read.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads the scenes, runs frames and presses what a player would, through
/// the same handlers the buttons call, printing what the game does.
/// </summary>
public static class Program
{
    static void Say(string line)
    {
        Console.WriteLine("> " + line);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static string Passangers()
    {
        var game = GameController.Instance;
        return "waiting at " + Train.player.currentStation.name + ": " + Train.player.currentStation.passangers.Count
            + ", on board: " + game.passangersCountTotal + ", transferred: " + game.passangersTransfered;
    }

    static void Doors(string what)
    {
        Train.player.trainUserController.SwitchDoors();
        // Six seconds at 0.02 s is 300 frames, which gives riders time to move through the doors
        // before the counts are printed.
        Host.Run(6);
        Say("doors " + what + ": open " + DoorsController.Instance.isOpenDoors() + "; " + Passangers());
    }

    public static void Main(string[] args)
    {
        Host.PrefsFile = "progress.prefs";
        Scenes.Register();
        Host.LoadLevel(0);
        Host.Frame();
        var menu = MainMenu.Instance;
        Say("menu: " + menu.mode + ", money " + Stats.Money + ", MG button shown " + Find<MGC>().MGButton.activeSelf);

        menu.PlayButton();
        // A load requested during a press happens only at the start of the next frame, so this
        // frame must run before loadedLevel is checked.
        Host.Frame();
        if (Application.loadedLevel == 1)
        {
            Say("first run: tutorial (spawner " + TrainSpawnManager.currentSpawner + "), hint: " + WarningManager.Instance.warningLabel.text);
            Find<Tutorial>().EndTutorial();
            Host.Frame();
            Find<UITutorialDepoButton>().Click();
            Host.Run(0.1f);
            // The menu scene was rebuilt, so the earlier MainMenu reference is fetched again.
            menu = MainMenu.Instance;
            Say("tutorial ended, depot button: back in the menu, first time " + Tutorial.isFirstTime);
        }
        Say("menu: " + menu.mode + ", MG button shown " + Find<MGC>().MGButton.activeSelf);

        menu.ChooseTrain1();
        Say("train 1: play shown " + menu.playButton.gameObject.activeSelf + ", buy for " + menu.buyLabel.text);
        menu.BuyButton();
        Say("buy train 1 with " + Stats.Money + ": owned " + Stats.IsTrainAvailable(1));
        menu.ChooseTrain0();
        menu.PlayButton();
        Say("menu: " + menu.mode + ", route " + TrainSpawnManager.currentSpawner);
        menu.PlayButton();
        Host.Run(1);

        var game = GameController.Instance;
        Say("level " + Application.loadedLevelName + ": train at z " + Train.player.transform.position.z.ToString("0")
            + " with " + (game.trains.Length - 1) + " car, " + Passangers());
        Doors("opened");
        Doors("closed");

        var lever = Find<UISpeedLeveler>().GetComponent<UISlider>();
        lever.value = 0.6f;
        // Single frames run until the engine passes z 245, which is beyond the slow zone (z 145 to
        // 155) and short of station B at 300.
        while (Train.player.transform.position.z < 245)
            Host.Frame();
        // Multiplying by 3.6 turns the car's m/s into km/h, so it can be set beside the
        // speedometer label.
        Say("lever at 0.6: speed " + Find<UISpeedometer>().label.text + " km/h, car " + Mathf.RoundToInt(game.trains[1].trainController.speed * 3.6f)
            + " km/h, tickets " + Find<UITickets>().label.text + ", slow sign shown " + Find<SignsVizualizer>().slow.activeSelf);
        lever.value = 0;
        Host.Run(10);
        Say("lever down: stopped " + game.IsTrainStopped + " at z " + Train.player.transform.position.z.ToString("0") + ", " + Passangers());
        Doors("opened");
        Say("riders out: " + game.passangersCountLabel.text + ", menu " + NGameMenu.Instance.State);
        Host.Run(3);
        Say("coins: " + Find<UICoinCounter>().goldCount.text + ", money saved " + Stats.Money);
    }
}
