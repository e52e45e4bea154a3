// Stand-in for the car-physics package (RCC_*): the car's stat fields, engine and brake, the camera's modes and the
// mobile buttons' layout. There is no physics: the car does not drive itself, it goes where the host puts it.
using UnityEngine;

namespace RCC
{
    public class RCC_CarControllerV3 : MonoBehaviour
    {
        public float maxspeed, engineTorque, brakeTorque, steerHelperAngularVelStrength, steerHelperLinearVelStrength;
        public float brakeInput;
        public bool engineRunning;

        public void StartEngine() => engineRunning = true;
        public void KillEngine() => engineRunning = false;
    }

    public class RCC_Camera : MonoBehaviour
    {
        public enum CameraMode { TPS, FPS, FIXED }
        public Transform _playerCar;
        public CameraMode cameraMode;

        /// <summary>Follows the player's car.</summary>
        void Update()
        {
            if (_playerCar)
                transform.position = _playerCar.position;
        }

        /// <summary>Cycles through the modes.</summary>
        public void ChangeCamera() => cameraMode = (CameraMode)(((int)cameraMode + 1) % 3);
    }

    public class RCC_MobileButtons : MonoBehaviour
    {
        public int controllerIndex;
        public void ChangeController(int index) => controllerIndex = index;
    }
}
