/*
 * In Awake, copies the stats in this car's Car data asset onto the attached RCC_CarControllerV3:
 * max speed, engine torque, brake torque, and one Steering Helper value used for both steer-helper
 * strengths.
 */
using UnityEngine;
using CarEngine.Data;

namespace CarEngine {
    public class CarModification : MonoBehaviour {
        public  Car data;

        RCC_CarControllerV3 _rcc;
        public RCC_CarControllerV3 rcc {
            get {
                // Fetches the controller component on first access and reuses it afterwards.
                if (_rcc == null)
                    _rcc = GetComponent<RCC_CarControllerV3>();
                return _rcc;
            }
        }

        private void Awake() {
            if(data) {
                rcc.maxspeed = data["Max Speed"];
                rcc.engineTorque = data["Maximum Torque"];
                rcc.brakeTorque = data["Maximum Brake"];

                rcc.steerHelperAngularVelStrength = data["Steering Helper"];
                rcc.steerHelperLinearVelStrength = data["Steering Helper"];
            }
        }
    }
}
