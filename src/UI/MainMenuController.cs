/*
 * Runs the main menu. Initialize creates a copy of each car in DataController's collection under
 * CarsParent, with the engine off and the brake on. It hides them all, then shows the car at
 * CurrentCarIndex and records that choice in DataController. Swype steps through the cars with
 * wraparound. The navigation methods switch menu panels while tweening camera animator blend
 * values. Picking a level through LevelButton stores it and loads the Game scene.
 */
using DG.Tweening;
using System.Collections.Generic;
using CarEngine.Data;
using UnityEngine;
using CarEngine.UI;

namespace CarEngine.UI {
    public class MainMenuController : Controller, IStartSceneController {
        [SerializeField] Transform CarsParent;
        public CarModification CurrentCar;
        LoadController loadController;
        [SerializeField] DataController _data;
        /// <summary>
        /// Falls back to the Resources asset when no DataController is assigned in the inspector.
        /// </summary>
        DataController data { get { if (_data == null) _data = DataController.instance; return _data; } }
        MenuUIController uIController;
        [SerializeField] int CurrentCarIndex = 0;
        [SerializeField] Animator CameraAnimator;
        public float BlendStartToRoatateCamera {
            get { return CameraAnimator.GetFloat("BlendStartToRoatateCamera"); }
            set { CameraAnimator.SetFloat("BlendStartToRoatateCamera", value); }
        }
        public float BlendSelectCarToUpdate {
            get { return CameraAnimator.GetFloat("BlendSelectCarToUpdate"); }
            set { CameraAnimator.SetFloat("BlendSelectCarToUpdate", value); }
        }
        [SerializeField] List<CarModification> Cars = new List<CarModification>();

        public void StartGame() {
            // The animator is enabled only while the one-second tween runs, and is disabled again
            // when it completes.
            DOTween.To(() => BlendStartToRoatateCamera, x => BlendStartToRoatateCamera = x, 1f, 1f)
            .OnStart(() => CameraAnimator.enabled = true)
            .OnComplete(() => CameraAnimator.enabled = false);

            uIController.ChangePanel<SelectCar>();
        }

        public void ToStart() {
            // SetLoops(1) plays the tween once, so the Yoyo loop type never reverses it.
            DOTween.To(() => BlendStartToRoatateCamera, x => BlendStartToRoatateCamera = x, 0f, 1f).SetLoops(1, LoopType.Yoyo)
            .OnStart(() => CameraAnimator.enabled = true)
            .OnComplete(() => CameraAnimator.enabled = false);

            uIController.ChangePanel<StartScreen>();
        }

        public void ToUpgade() {
            DOTween.To(() => BlendSelectCarToUpdate, x => BlendSelectCarToUpdate = x, 1f, 1f).SetLoops(1, LoopType.Yoyo)
            .OnStart(() => CameraAnimator.enabled = true)
            .OnComplete(() => CameraAnimator.enabled = false);

            uIController.ChangePanel<Upgrade>();
        }

        public void BackOutFromUpgrade() {
            DOTween.To(() => BlendSelectCarToUpdate, x => BlendSelectCarToUpdate = x, 0f, 1f).SetLoops(1, LoopType.Yoyo)
            .OnStart(() => CameraAnimator.enabled = true)
            .OnComplete(() => CameraAnimator.enabled = false);
            uIController.ChangePanel<SelectCar>();
        }

        public void SelectCurrentCar() {
            uIController.ChangePanel<SlelectLevelScreen>();
        }

        void SetCarCurrentCar() {
            data.SelectCar(CurrentCarIndex);
            // Cars was filled in carsCollection order, so the same index refers to the same car in
            // DataController and here.
            CurrentCar = Cars[CurrentCarIndex];
            CurrentCar.gameObject.SetActive(true);
        }

        public override void Initialize() {
            loadController = Controllers.GetController<LoadController>();
            Debug.LogFormat("loadController = {0}", loadController);
            uIController = Controllers.GetController<MenuUIController>();
            foreach (var carmodel in data.carsCollection.cars) {
                var car =  Instantiate(carmodel, CarsParent.position, CarsParent.rotation, CarsParent);
                car.rcc.KillEngine();
                // A brake input of 1 holds the car in place on the display spot.
                car.rcc.brakeInput = 1;
                Cars.Add(car);
            }
            // Each car is activated and then deactivated, leaving all of them hidden until
            // SetCarCurrentCar shows the selected one.
            foreach (var carmodel in Cars) {
                carmodel.gameObject.SetActive(true);
                carmodel.gameObject.SetActive(false);
            }

            SetCarCurrentCar();

        }

        public override void Subscribe() {
            // LevelButton's event is static, so the handler added here is removed again in
            // UnSubscribe.
            LevelButton.OnSelecLevel += SelectLevel;
        }

        private void SelectLevel(int level) {
            data.CurrentSelectedLevel = level;
            Debug.Log(loadController, loadController);
            loadController.LoadScene("Game");
        }

        public override void UnSubscribe() {
            LevelButton.OnSelecLevel -= SelectLevel;
        }

        public void StartScene() {
        }

        public void Swype(int dir) {
            CurrentCarIndex += dir;
            var carsCount = Cars.Count;
            // C# modulo keeps the sign. With 3 cars, index 2 plus 1 gives 3 % 3 = 0, and index 0
            // minus 1 gives -1, which the check below turns into 2.
            CurrentCarIndex %= carsCount;
            if (CurrentCarIndex < 0)
                CurrentCarIndex = carsCount - 1;

            // The previous car is hidden before the newly selected one is shown.
            CurrentCar.gameObject.SetActive(false);
            SetCarCurrentCar();

        }
    }
}
