/*
 * ScriptableObject holding game-wide data, loaded from Resources at Data/DataController on first
 * access. It tracks which car in carsCollection is selected. Coins, the last level and per-car
 * video counters are kept in PlayerPrefs and saved after every write. The per-car keys use the
 * selected car's data name, so they follow the car SelectCar last chose. Setting Coins also raises
 * OnCoinsChanged.
 */
using System;
using UnityEngine;
using CarEngine.Data;

namespace CarEngine {
    [CreateAssetMenu(fileName = "Assets/Resources/Data/DataController", menuName = "Car Engine/DataController")]
    public class DataController : ScriptableObject {
        static DataController _instance = null;
        public static DataController instance {
            get {
                if (_instance == null) {
                    _instance = Resources.Load<DataController>("Data/DataController");
                }
                return _instance;
            }
        }

        /// <summary>
        /// It starts as an empty lambda, so invoking it with no subscribers does not throw.
        /// </summary>
        public static Action<int> OnCoinsChanged = (int coins) => { };
        /// <summary>
        /// This field is private and not marked for serialization, so it is neither saved with the
        /// asset nor in PlayerPrefs.
        /// </summary>
        int IndexOfSelectedCar = 0;
        public GameObject SelectedCar
        {
            get
            {
                GameObject res = null;
                var cars = carsCollection.cars;
                // An empty collection yields null; an index past the end falls back to the first
                // car.
                if (cars.Count > 0)
                {
                    if (cars.Count > IndexOfSelectedCar)
                    {
                        res = cars[IndexOfSelectedCar].gameObject;
                    }
                    else
                    {
                        res = cars[0].gameObject;
                    }
                }
                return res;
            }
        }

        public CarsCollection carsCollection;

        public int MaxLevels = 20;
        
        public int CurrentSelectedLevel = 1;

        /// <summary>
        /// The name builds the key suffix: car data named "X" reads and writes "CountWatched_X" and
        /// "UnlockedByVideo_X".
        /// </summary>
        string car => CurrentCar.data.name;
        public int CountWathchedVideoInCurrentCar {
            get {
                return PlayerPrefs.GetInt($"CountWatched_{car}", 0);
            }
            set {
                PlayerPrefs.SetInt($"CountWatched_{car}", value);
                PlayerPrefs.Save();
            }
        }
        public bool CurrentCarUnlockedByVideo {
            get {
                // The bool is stored as the int 1 or 0.
                return PlayerPrefs.GetInt($"UnlockedByVideo_{car}", 0) == 1;
            }
            set {
                PlayerPrefs.SetInt($"UnlockedByVideo_{car}", value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
        
        public CarModification CurrentCar {
            get {
                return SelectedCar.GetComponent<CarModification>();
            }
        }
        
        public int LastLevel {
            get {
                return PlayerPrefs.GetInt("LastLevel", 1);
            }
            set {
                PlayerPrefs.SetInt("LastLevel", value);
                PlayerPrefs.Save();
            }
        }
        
        public int Coins {
            get {
                // A player with no saved value starts with 50 coins.
                return PlayerPrefs.GetInt("Coins", 50);
            }
            set {
                PlayerPrefs.SetInt("Coins", value);
                PlayerPrefs.Save();

                if(OnCoinsChanged != null)
                    OnCoinsChanged(value);
            }
        }

        public void SelectCar(int indexCar) {
            // Wraps with modulo; with 3 cars, index 4 selects car 1.
            IndexOfSelectedCar = indexCar % carsCollection.cars.Count;
        }
    }
    
}
