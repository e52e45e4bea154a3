/*
 * Lose screen: its Restart and Menu buttons call GameController and then hide the panel. Listeners
 * are added in Initalize, so each call adds another set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CarEngine {
    public class LosePanel : Panel {
        [SerializeField] Button Restart;
        [SerializeField] Button Menu;

        public override void Initalize() {
            Restart.onClick.AddListener(
                () => {
                    Controllers.GetController<GameController>().Restart();
                    Hide();
                }
            );
            Menu.onClick.AddListener(
                () => {
                    Controllers.GetController<GameController>().Menu();
                    Hide();
                }
            );
        }
    }
}
