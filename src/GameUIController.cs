/*
 * Game-scene UI controller. It holds the scene's panels and shows the mission description whenever
 * TaskController raises OnSetTask. It also points the RCC camera at the player car, cycles camera
 * modes with the matching mobile control layout, and opens the pause panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace CarEngine {
    public class GameUIController : AbstractUIController
    {
        [SerializeField] GameObject Dashboard;
        [SerializeField] RCC_Camera rcc_camera;
        [SerializeField] RCC_MobileButtons rcc_MobileButtons;
        /// <summary>
        /// The lookup goes through the registry on every access instead of being cached.
        /// </summary>
        static GameUIController Instance => Controllers.GetController<GameUIController>();
        TaskController taskController => Controllers.GetController<TaskController>();
        public override List<Panel> Panels { get; set; }

        public static T GetPanel<T>() where T : Panel
        {
            foreach (var panel in Instance.Panels)
            {
                if (panel is T)
                    return panel as T;
            }
            return null;
        }

        public override void Subscribe()
        {
            // The handler is added in Subscribe, after every controller's Initialize has run in
            // Awake.
            taskController.OnSetTask += (task) => {
                var panel = GetPanel<MissionDescription>();
                panel.SetDiscription(task.LocalID);
                panel.Show();
            };
        }

        public void SetCarForCamera(Transform PlayerTransform) {
            rcc_camera._playerCar = PlayerTransform;
        }

        public override void UnSubscribe()
        {
            // Assigning null removes every handler on OnSetTask, not just the one added here.
            taskController.OnSetTask = null;
        }

        public void ChangeCamera()
        {
            rcc_camera.ChangeCamera();
            // The mode is read after ChangeCamera, so the layout follows the newly chosen mode.
            bool isFPS = rcc_camera.cameraMode == RCC_Camera.CameraMode.FPS;
            rcc_MobileButtons.ChangeController(isFPS ? 2 : 0);
        }

        public void ToMenu()
        {
            GetPanel<PausePanel>().Show();
        }
    }
}
