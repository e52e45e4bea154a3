/*
 * Car selection screen: Next and Prew swipe through cars in MainMenuController, then refresh the
 * parameter bars and the select button. The select button picks an open car, buys a locked one
 * when coins suffice, or otherwise opens the ad popup that can unlock it. One parameter row is
 * created per UpgradeData parameter at initialisation.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine.UI
{
    public class SelectCar : Panel
    {
        [SerializeField] Button Next, Prew, ToStart, SelectCarBtn, Upgrade;
        [SerializeField] Text WatchedAdsCounterText;
        [SerializeField] Transform ParametersPanel;
        [SerializeField] GameObject IconsLockedCar;
        
        [SerializeField] Parameter PrefabParameter;

        /// <summary>
        /// Rows created in Initalize; each reads the current car's values in Updatevalues.
        /// </summary>
        List<Parameter> parameters = new List<Parameter>();

        DataController data => DataController.instance;
        MenuUIController uIController;
        MainMenuController mainMenu;
        LoadController load;

        public Color OpenedColor;
        public Color ClosedColor;
        public override void Initalize()
        {
            uIController = Controllers.GetController<MenuUIController>();
            mainMenu = Controllers.GetController<MainMenuController>();
            load = Controllers.GetController<LoadController>();

            Next.onClick.AddListener(() =>
            {
                mainMenu.Swype(1);
                // Refresh after the swipe so the values belong to the new car.
                parameters.ForEach((pr) => pr.Updatevalues());
                ChangeButton();
            });
            Prew.onClick.AddListener(() =>
            {
                mainMenu.Swype(-1);
                parameters.ForEach((pr) => pr.Updatevalues());
                ChangeButton();
            });
            ToStart.onClick.AddListener(() =>
            {
                mainMenu.ToStart();
            });
            SelectCarBtn.onClick.AddListener(() =>
            {
                if (data.CurrentCar.data.Open)
                {
                    mainMenu.SelectCurrentCar();
                }
                else
                { 
                    // Buying deducts the price and saves Open, e.g. 500 coins and a price of 300
                    // leave 200.
                    if (data.Coins >= data.CurrentCar.data.Price)
                    {
                        data.Coins -= data.CurrentCar.data.Price;
                        data.CurrentCar.data.Open = true;
                        data.CurrentCar.data.Save();
                        mainMenu.SelectCurrentCar();
                    }
                    else
                    {
                        // Not enough coins: offer the video unlock instead.
                        MenuUIController.GetPanel<AdsCounterPopup>().Show();
                    }
                }
            });



            Upgrade.onClick.AddListener(() =>
            {
                mainMenu.ToUpgade();
            });

            foreach (var param in Data.UpgradeData.instance.parameters)
            {
                var in_param = Instantiate<Parameter>(PrefabParameter, Vector3.zero, Quaternion.identity, ParametersPanel);
                // The row's upgrade callback is empty; these rows only display values.
                in_param.Init(param, () => { });
                parameters.Add(in_param);
            }

        }

        private void ChangeButton()
        {
            var IsOpenCar = mainMenu.CurrentCar.data.Open;

            // Open cars show a localized select label, locked ones their price.
            var btnText = IsOpenCar ? Localizator.Translate("Select_Car") : mainMenu.CurrentCar.data.Price.ToString();

            SelectCarBtn.GetComponentInChildren<Text>().text = btnText;

            IconsLockedCar.gameObject.SetActive(!IsOpenCar);

            // ColorBlock is a struct, so it is copied, edited and assigned back;
            // GetComponentInChildren also checks the button's own object.
            var colors = SelectCarBtn.GetComponentInChildren<Button>().colors;
            colors.normalColor = IsOpenCar ? OpenedColor : ClosedColor;

            SelectCarBtn.GetComponentInChildren<Button>().colors = colors;

            UpdateWathedAds();
        }

        public void UpdateWathedAds()
        {
            // Shows watched views against the limit, e.g. 3/5.
            WatchedAdsCounterText.text = $"{data.CountWathchedVideoInCurrentCar}/{AdsCounterPopup.CountWathAds}";
        }

        public override void Show()
        {
            base.Show();
            // Refreshes on each show because the selected car or its levels may have changed.
            parameters.ForEach((pr) => pr.Updatevalues());
            ChangeButton();
        }
    }
}
