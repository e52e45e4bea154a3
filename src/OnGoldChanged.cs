using UnityEngine;
using UnityEngine.UI;

namespace CarEngine
{
    public class OnGoldChanged : MonoBehaviour
    {
        private Text _text = null;

        public Text text
        {
            get
            {
                if (_text == null)
                {
                    _text = GetComponent<Text>();
                }
                return _text;
            }
        }

        void OnEnable()
        {
            DataController.OnCoinsChanged += SetTextGold;
            // Reassigning the same total is meant to raise OnCoinsChanged, so the label shows the
            // current coins each time it is enabled.
            DataController.instance.Coins = DataController.instance.Coins;
        }

        void SetTextGold(int coins)
        {
            text.text = coins.ToString();
        }

        void OnDisable()
        {
            // Unsubscribes on disable; OnEnable subscribes again when the label comes back.
            DataController.OnCoinsChanged -= SetTextGold;
        }
    }
}
