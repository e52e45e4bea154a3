// Stand-in for the popup library (Anura.UCL): a dialog with a message and Yes/No buttons under its first child.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Anura.UCL
{
    public class Popup : MonoBehaviour
    {
        public static Popup instance;
        public Text message;
        public Button yes, no;

        void Awake() => instance = this;

        /// <summary>Each button hides the dialog and calls its action.</summary>
        public void Show(string text, Action onYes, Action onNo)
        {
            message.text = text;
            transform.GetChild(0).gameObject.SetActive(true);
            yes.onClick.RemoveAllListeners();
            yes.onClick.AddListener(() => { Hide(); onYes(); });
            no.onClick.RemoveAllListeners();
            no.onClick.AddListener(() => { Hide(); onNo(); });
        }

        void Hide() => transform.GetChild(0).gameObject.SetActive(false);
    }
}
