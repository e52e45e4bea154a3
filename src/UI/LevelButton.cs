/*
 * Shows a level number on a button and raises the static OnSelecLevel event with that number when
 * clicked. Init must run before Open, which shows or hides the number label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CarEngine.UI
{
    public class LevelButton : MonoBehaviour
    {

        public static event Action<int> OnSelecLevel;
        private Button button;
        private Text levelText;
        private SlelectLevelScreen slelectLevelScreen;

        public void Init(int level)
        {
            button = GetComponent<Button>();
            levelText = GetComponentInChildren<Text>();

            levelText.text = level.ToString();

            // Clears earlier handlers so calling Init again does not fire the event more than once
            // per click.
            button.onClick.RemoveAllListeners();

            button.onClick.AddListener(() =>
            {
                OnSelecLevel(level);
            });
        }

        public bool Open
        {
            get { return levelText.enabled; }
            set { levelText.enabled = value; }
        }

    }
}
