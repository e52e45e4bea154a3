/*
 * Base for UI panels. Show and Hide toggle the first child object, and a panel with PauseOnShow
 * stops game time while it is shown.
 */
using UnityEngine;

namespace CarEngine {
    public abstract class Panel : MonoBehaviour {

        public bool PauseOnShow = false;
        GameObject _back;
        GameObject Back {
            get {
                if (_back == null)
                    _back = transform.GetChild(0).gameObject;
                return _back;
            }
        }

        public abstract void Initalize();
        public virtual void Show() {
            Back.SetActive(true);
            if (PauseOnShow)
                Time.timeScale = 0;
        }
        public virtual void Hide() {
            Back.SetActive(false);
            // Time scale is set back to 1, not to whatever it was before Show.
            if (PauseOnShow)
                Time.timeScale = 1;
        }
    }
}
