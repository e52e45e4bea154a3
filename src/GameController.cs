/*
 * Coordinates the game scene. Initialize caches the other controllers. As the scene's start
 * controller, it gets StartScene from Controllers, which sets the task, selects the player car and
 * requests an interstitial. Restart reloads Game, and Menu loads Menu and requests an interstitial
 * too. Continue advances to the next mission, unless the current car was unlocked by video.
 */
using UnityEngine;
using CarEngine;
using CarEngine.Data;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine {
    public class GameController : Controller, IStartSceneController
    {
        LoadController loadController;
        PlayerController playerController;
        TaskController taskController;
        SoundController soundController;
        GameUIController uiController;
        DataController data => DataController.instance;

        public override void Initialize()
        {
            loadController = Controllers.GetController<LoadController>();
            playerController = Controllers.GetController<PlayerController>();
            taskController = Controllers.GetController<TaskController>();
            soundController = Controllers.GetController<SoundController>();
            uiController = Controllers.GetController<GameUIController>();
        }

        public override void Subscribe()
        {
        }

        public override void UnSubscribe()
        {
        }

        public void StartScene()
        {
            taskController.SetTask();
            playerController.SelectCar();
			WazzappsLocator.getPlugin().ShowInterstitial();
        }

        public void Restart()
        {
            loadController.LoadScene("Game");
        }

        public void Continue()
        {
            Debug.Log("Continue");
            // A video unlock lasts for one run: the flag is cleared and the player returns to the
            // menu instead of getting the next mission.
            if(data.CurrentCarUnlockedByVideo) {
                data.CurrentCarUnlockedByVideo = false;
                Menu();
                return;
            }
            taskController.SetNextMission();
        }
        public void Menu()
        {
                loadController.LoadScene("Menu");
				WazzappsLocator.getPlugin().ShowInterstitial();
        }
    }
}
