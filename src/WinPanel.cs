/*
 * Win screen whose Restart, Continue and Menu buttons each call the matching GameController method
 * and then hide the panel.
 */
using Anura.UCL;
using UnityEngine;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine
{
    public class WinPanel : Panel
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

            // Unlike the pause panel, Continue here goes through GameController rather than just
            // hiding.
            Continue.onClick.AddListener(() => {
                Controllers.GetController<GameController>().Continue();
                Hide();
            });

            Menu.onClick.AddListener(() => {
                Controllers.GetController<GameController>().Menu();
                Hide();
            });
        }
    }
}
