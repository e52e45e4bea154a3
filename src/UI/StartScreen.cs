/*
 * Menu UI pieces: the start screen's play button, read-only bars showing a car's computed stat
 * values, and the upgrade panel whose rows buy one level of a parameter for the current car. Both
 * row types read DataController's current car each time they refresh, so they follow whatever car
 * is selected.
 */
using Anura.UCL;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine.UI
{
    public class StartScreen : Panel, IStartPanel
    {
        MainMenuController mainMenu;
        [SerializeField] Button StartGameBtn;

        public override void Initalize()
        {
            mainMenu = Controllers.GetController<MainMenuController>();
            StartGameBtn.onClick.AddListener(() => mainMenu.StartGame());
        }
    }

    /// <summary>
    /// Display row for one stat: a slider from 0 to the parameter's MaxValue, filled with the car's
    /// bonus-adjusted value.
    /// </summary>
    public class Parameter : MonoBehaviour
    {
        [SerializeField] Data.Parameter parameter;
        [SerializeField] Text Title;
        [SerializeField] Slider ValueSlider;
        [SerializeField] LocalizeText local;


        Data.Car CurrentCar => DataController.instance.CurrentCar.data;

        public void Init(Data.Parameter data, UnityEngine.Events.UnityAction OnUgrade)
        {
            name = $"Parameter: {data.name}";
            local.SetNewID(data.name);
            parameter = data;
            ValueSlider.minValue = 0;
            ValueSlider.maxValue = parameter.MaxValue;
            Updatevalues();
        }

        public void Updatevalues()
        {
            // Unity's null check skips rows that have no parameter assigned yet.
            if (parameter)
            {
                ValueSlider.value = CurrentCar[parameter.name];
            }
        }
    }

    public class Upgrade : Panel
    {
        MainMenuController mainMenu;
        [SerializeField] UpgradeParameter PrefabParameter;
        [SerializeField] Button Back;
        [SerializeField] Transform ParametersPanel;
        [SerializeField] Transform Shade;

        DataController data => DataController.instance;

        /// <summary>
        /// Rows are appended here in Initalize and refreshed together on Show.
        /// </summary>
        [SerializeField] List<UpgradeParameter> parameters = new List<UpgradeParameter>();
        public override void Initalize()
        {
            mainMenu = Controllers.GetController<MainMenuController>();

            Back.onClick.AddListener(mainMenu.BackOutFromUpgrade);

            foreach (var param in Data.UpgradeData.instance.parameters)
            {
                var currentparameter = Instantiate<UpgradeParameter>(PrefabParameter, Vector3.zero, Quaternion.identity, ParametersPanel);
                // Each iteration's closure captures its own param and row, so each button charges
                // and refreshes only its parameter.
                currentparameter.Init(param, () => {
                    Debug.Log("OnUgrade callback");
                    // The price is the current level times the step price, read before upgrading.
                    var UpgradePrice = data.CurrentCar.data.GetPriceNextUpdate(param);
                    Debug.LogFormat("UpgradePrice = {0}", UpgradePrice);

                    if (data.Coins >= UpgradePrice)
                    {
                        // The level goes up before coins are taken; both happen only when the
                        // balance covers the price.
                        mainMenu.CurrentCar.data.UpdateParam(param.name);
                        data.Coins -= UpgradePrice;
                        Debug.Log("Enouth Money And Upgrade");
                    }
                    else
                    {
                        // When short of coins, a confirm popup offers a rewarded video worth 100
                        // coins; a declined or failed video adds nothing.
                        Popup.instance.Show("Not Enouth Money watch ads from Get 100 Coins?", () => {
                            WazzappsLocator.getPlugin().ShowRewardedVideoAd((isShow) =>{
                                Debug.LogFormat("isShowed Rewardable Video = {0}", isShow);
                                if (isShow)
                                    data.Coins += 100;
                            });
                        }, () => { });
                    }
                    // Runs on every press, so the slider shows the current level whether or not
                    // anything was bought.
                    currentparameter.Updatevalues();
                });

                parameters.Add(currentparameter);
            }
        }

        public override void Show()
        {
            base.Show();
            parameters.ForEach((pr) => pr.Updatevalues());
        }
    }

    /// <summary>
    /// Upgrade row: its slider shows the stored level, 1 to 10, and its button runs the callback
    /// given by Upgrade.
    /// </summary>
    public class UpgradeParameter : MonoBehaviour
    {
        [SerializeField] Data.Parameter parameter;
        [SerializeField] Text Title;
        [SerializeField] Slider ValueSlider;
        [SerializeField] Button UpgradeButton;
        [SerializeField] LocalizeText local;

        Data.Car CurrentCar => DataController.instance.CurrentCar.data;

        public void Init(Data.Parameter data, UnityEngine.Events.UnityAction OnUgrade)
        {
            name = $"Parameter: {data.name}";
            local.SetNewID(data.name);
            parameter = data;
            Updatevalues();
            // Re-initialising replaces the previous callback instead of adding a second one.
            UpgradeButton.onClick.RemoveAllListeners();
            UpgradeButton.onClick.AddListener(OnUgrade);
        }

        public void Updatevalues()
        {
            ValueSlider.value = CurrentCar.GetLevelOfParam(parameter.name);
        }
    }
}
