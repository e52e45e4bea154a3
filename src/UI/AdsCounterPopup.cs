/*
 * Popup that lets the player unlock the current car by watching rewarded videos. It counts
 * successful views in DataController and swaps the watch button for an unlock button once the
 * limit is reached. Its buttons are rewired on every Initalize and Show so the state matches the
 * stored count.
 */
using UnityEngine;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine.UI
{
    public class AdsCounterPopup : Panel
    {

        /// <summary>
        /// SelectCar shows this limit beside the watched count.
        /// </summary>
        public const int CountWathAds = 5;

        [SerializeField] Slider Progress;
        [SerializeField] Button ShowAdsButton;
        [SerializeField] Button UnlockButton;


        MainMenuController menuController;

        DataController data => DataController.instance;

        public override void Initalize()
        {
            menuController = Controllers.GetController<MainMenuController>();
            InitData();
        }

        private void InitData()
        {
            Progress.value = data.CountWathchedVideoInCurrentCar;

            var limitReached = data.CountWathchedVideoInCurrentCar >= CountWathAds;

            ShowAdsButton.gameObject.SetActive(!limitReached);
            UnlockButton.gameObject.SetActive(limitReached);
            // Clearing listeners first keeps repeated InitData calls from stacking handlers.
            ShowAdsButton.onClick.RemoveAllListeners();

            ShowAdsButton.onClick.AddListener(() => {

                WazzappsLocator.getPlugin().ShowRewardedVideoAd((x) => {

                    // Only a completed video counts; the counter on SelectCar is refreshed too.
                    if (x == true)
                    {
                        data.CountWathchedVideoInCurrentCar += 1;
                        Progress.value = data.CountWathchedVideoInCurrentCar;
                        MenuUIController.GetPanel<SelectCar>().UpdateWathedAds();
                        // Equality switches the buttons just once, when the fifth view lands.
                        if (data.CountWathchedVideoInCurrentCar == CountWathAds) {
                            ShowAdsButton.gameObject.SetActive(false);
                            UnlockButton.gameObject.SetActive(true);
                        }
                            
                    }
                });
            });

            UnlockButton.onClick.RemoveAllListeners();

            // Unlocking selects the car, marks it unlocked by video and resets the count for the
            // next car.
            UnlockButton.onClick.AddListener(() => {
                    menuController.SelectCurrentCar();
                    data.CurrentCarUnlockedByVideo = true;
                data.CountWathchedVideoInCurrentCar = 0;
                    Hide();
            });
        }

        private void Update()
        {
            // Checked every frame so the button is only clickable while a video is loaded.
            ShowAdsButton.interactable = WazzappsLocator.getPlugin().IsRewardedVideoLoaded;
        }

        public override void Show()
        {
            base.Show();
            InitData();
        }
    }
}
