/*
 * Menu-scene UI controller that holds the scene's panels, finds them by type, and switches which
 * one is visible.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace CarEngine {
    public  class MenuUIController : AbstractUIController {
        public static MenuUIController Instance => Controllers.GetController<MenuUIController>();

        public override List<Panel> Panels { get; set; }

        public static T GetPanel<T>() where T : Panel
        {
            foreach (var panel in Instance.Panels)
            {
                if (panel is T)
                    return panel as T;
            }
            return null;
        }


        /// <summary>
        /// Hides all panels first, then shows each panel of type T. Several can end up visible if
        /// more than one matches, and none if nothing matches.
        /// </summary>
        public void ChangePanel<T>() where T : Panel
        {
            foreach (var panel in Panels)
                panel.Hide();
            foreach (var panel in Panels)
            {
                if (panel is T)
                    panel.Show();
            }
        }

        public override void Subscribe() {
        }

        public override void UnSubscribe() {
        }
    }
}
