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

        void Start()
        {
            DataController.OnCoinsChanged += SetTextGold;
            // Reassigning the same total is meant to raise OnCoinsChanged, so the label shows the
            // current coins at start.
            DataController.instance.Coins = DataController.instance.Coins;
        }

        void SetTextGold(int coins)
        {
            text.text = coins.ToString(); ;
        }

        void OnDisable()
        {
            // Unsubscribes on disable, but only Start subscribes, so a re-enabled label stops
            // refreshing.
            DataController.OnCoinsChanged -= SetTextGold;
        }
    }
}
