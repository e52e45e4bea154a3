/*
 * Keeps one car's per-parameter upgrade levels and unlock flag. They are loaded from PlayerPrefs
 * on enable or on first query, and saved on disable or after each upgrade. The indexer turns a
 * stored level into a value through the shared Parameter definition from UpgradeData and this
 * car's bonus, and GetPriceNextUpdate prices the next upgrade from the same level.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CarEngine.Data
{
    /// <summary>
    /// Car asset; upgrade levels are stored in PlayerPrefs under the asset's name as JSON, and
    /// Open beside them under Open_ followed by that name.
    /// </summary>
    [CreateAssetMenu(fileName = "Car", menuName = "Car Engine/Car", order = 0)]
    public class Car : ScriptableObject
    {
        public bool Open;

        public int Price;

        public List<ParameterBonus> bonuses;

        /// <summary>
        /// Unity does not serialize dictionaries, so this is null until Load fills it at runtime.
        /// </summary>
        [SerializeField] Dictionary<string, int> LevelsParameters;

        /// <summary>
        /// Fallback when nothing is saved: each UpgradeData parameter at level 1, or a fixed
        /// four-parameter object at level 1 if building that list throws.
        /// </summary>
        string Default
        {
            get
            {
                JSONNode node = new JSONObject();
                try
                {
                    var result = UpgradeData.instance.parameters.ToDictionary((pr) => pr.name, (pr) => 1);

                    foreach (var element in result)
                    {
                        node[element.Key] = element.Value;
                    }
                }
                catch (Exception)
                {
                    node = SimpleJSON.JSON.Parse("{\"Max Speed\":1,\"Maximum Brake\":1,\"Maximum Torque\":1,\"Steering Helper\":1}");
                }
                return node.ToString();
            }
        }

        public float this[string parameterName]
        {
            get
            {
                var currentParam = UpgradeData.instance[parameterName];

                int level = GetLevelOfParam(parameterName);

                // Needs a bonus entry for this parameter name; its bonusValue scales the
                // parameter's range.
                return currentParam[level, bonuses.Find(b => b.parameter.name == parameterName).bonusValue];
            }
        }

        public int GetLevelOfParam(string paramName)
        {
            if (LevelsParameters == null)
            {
                Load();
            }

            return LevelsParameters[paramName];
        }

        public int GetPriceNextUpdate(Parameter parameter)
        {
            // Linear in the current level: level 3 with a step of 50 costs 150.
            return GetLevelOfParam(parameter.name) * parameter.upgradePriceStemPreLevel;
        }

        public void UpdateParam(string paramName)
        {
            // Levels stay within 1 to 10 and are saved at once; the key must already exist.
            LevelsParameters[paramName] = Mathf.Clamp(LevelsParameters[paramName] + 1, 1, 10);
            Save();
        }



        #region Load And Save data

        private void OnEnable()
        {
            Load();
        }

        void Load()
        {
            LevelsParameters = new Dictionary<string, int>();

            var str = PlayerPrefs.GetString(name, Default);

            var node = SimpleJSON.JSON.Parse(str);
            // The asset's own Open value is the default until a save overrides it.
            Open = PlayerPrefs.GetInt($"Open_{name}", Open ? 1 : 0) == 1;

            foreach (var element in node)
            {
                LevelsParameters.Add(element.Key, element.Value);
            }
        }


        private void OnDisable()
        {
            Save();
        }

        public void Save()
        {
            // With no levels loaded nothing is written, so Open is only persisted alongside the
            // levels.
            if (LevelsParameters != null)
                if (LevelsParameters.Count > 0)
                {
                    JSONNode node = new JSONObject();

                    foreach (var element in LevelsParameters)
                    {
                        node[element.Key] = element.Value;
                    }

                    var str = node.ToString();

                    PlayerPrefs.SetString(name, str);
                    PlayerPrefs.SetInt($"Open_{name}", Open ? 1 : 0);
                    PlayerPrefs.Save();
                }
        }
        #endregion
    }

    [Serializable]
    public class ParameterBonus
    {
        public Parameter parameter;
        public float bonusValue;
    }
}
