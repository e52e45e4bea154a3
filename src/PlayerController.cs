/*
 * Spawns the player's selected car at the current task's start point, starts its engine and points
 * the camera at it.
 */
using CarEngine;
using RCC;
using UnityEngine;

namespace CarEngine
{
    public class PlayerController : Controller
    {
        TaskController task;
        GameUIController uiController;

        private RCC_CarControllerV3 rcc;

        DataController data => DataController.instance;


        /// <summary>
        /// Must run before SelectCar, which uses the cached controllers.
        /// </summary>
        public override void Initialize()
        {
            task = Controllers.GetController<TaskController>();
            uiController = Controllers.GetController<GameUIController>();
        }

        public override void Subscribe()
        {

        }

        public override void UnSubscribe()
        {

        }

        internal void SelectCar()
        {
            // Needs a current task, so SetTask must have run before this.
            var targetCar = GameObject.Instantiate(data.SelectedCar, task.StartTaskPoint.position,  task.StartTaskPoint.rotation);
            rcc = targetCar.GetComponent<RCC_CarControllerV3>();
            rcc.StartEngine();
            uiController.SetCarForCamera(targetCar.transform);
        }
    }
}
