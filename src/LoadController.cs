/*
 * Loads scenes asynchronously behind a loading screen and feeds the operation's progress to a
 * slider. If the active scene has build index 0, it starts loading Menu as soon as it is
 * initialized.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

namespace CarEngine {
    public class LoadController : Controller {
        [SerializeField] Slider progress;
        [SerializeField] GameObject LoadScreen;
        AsyncOperation ao;

        public override void Initialize() {
            if(SceneManager.GetActiveScene().buildIndex == 0)
                LoadScene("Menu");
        }
        public void LoadScene(string name = "Menu") {
            Debug.Log(this, this);
            Debug.Log(LoadScreen, LoadScreen);
            LoadScreen.SetActive(true);
            ao = SceneManager.LoadSceneAsync(name);
            StartCoroutine(LaoadScene(ao));
        }
        /// <summary>
        /// Updates the bar once per frame until loading finishes, then fills it, sets
        /// allowSceneActivation and hides the screen two frames later.
        /// </summary>
        IEnumerator LaoadScene(AsyncOperation ao)
        {
            LoadScreen.SetActive(true);

            while (!ao.isDone)
            {
                progress.value = ao.progress;
                yield return null;
            }

            progress.value = 1;
            yield return null;
            ao.allowSceneActivation = true;
            yield return null;
            LoadScreen.SetActive(false);
        }

        public override void Subscribe() {
        }

        public override void UnSubscribe() {
        }
    }
}
