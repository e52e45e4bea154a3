/*
 * Pause menu whose buttons restart the level, resume, or return to the menu, hiding the panel each
 * time.
 */
using Anura.UCL;
using UnityEngine;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine
{
    public class PausePanel : Panel
    {
        [SerializeField] Button Restart;
        [SerializeField] Button Continue;

        [SerializeField] Button Menu;


        public override void Initalize()
        {

            Restart.onClick.AddListener(() => {
                Controllers.GetController<GameController>().Restart();
                Hide();
            });

            // Resuming only hides the panel; GameController is not called.
            Continue.onClick.AddListener(() => {Hide();});

            Menu.onClick.AddListener(() => {
                Controllers.GetController<GameController>().Menu();
                Hide();
            });
        }
    }
}
