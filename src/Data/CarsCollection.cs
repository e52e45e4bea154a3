/*
 * Lazily loaded shared list of car modifications, also used to split a parameter's range evenly
 * across the cars.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CarEngine.Data
{
    [CreateAssetMenu(fileName = "CarsCollection", menuName = "Car Engine/CarsCollection", order = 0)]
    public class CarsCollection : ScriptableObject
    {
        public List<CarModification> cars;

        static CarsCollection _instance = null;


        public static CarsCollection instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<CarsCollection>("Data/CarsCollection");
                }
                return _instance;
            }
            // Lets the cached asset be replaced or cleared.
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Divides a range by the car count, e.g. a range of 100 across 4 cars gives 25.
        /// </summary>
        public static float GetStepBetweencars(float diff)
        {
            return diff / instance.cars.Count;
        }
    }
}
