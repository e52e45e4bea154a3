/*
 * Holds the list of upgradable Parameter definitions as a lazily found shared asset and offers
 * lookup by asset name, building a name index on first lookup.
 */
using RCC;
using SimpleJSON;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CarEngine.Data
{
    [CreateAssetMenu(fileName = "UpgradeData", menuName = "Car Engine/UpgradeData", order = 0)]
    public class UpgradeData : ScriptableObject
    {
        static UpgradeData _instance = null;

        public List<Parameter> parameters;

        [SerializeField] Dictionary<string, Parameter> HashParams;

        public Parameter this[string ParameterName]
        {
            get
            {
                // The index is built once, so parameters added later are not found; duplicate
                // names make ToDictionary throw.
                if (HashParams == null)
                {
                    HashParams = parameters.ToDictionary((p) => p.name);
                }
                return HashParams[ParameterName];
            }
        }

        public int carsCount => CarsCollection.instance.cars.Count;


        public static UpgradeData instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<UpgradeData>("Data/UpgradeData");
                }
                // Falls back to an already loaded instance when Resources has none at
                // Data/UpgradeData.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<UpgradeData>();
                }
                return _instance;
            }
        }
    }
}
