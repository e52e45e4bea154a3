/*
 * Finds every Panel in the scene, initializes and hides each one, and shows the panel that
 * implements IStartPanel. Subclasses supply the storage for the Panels list.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CarEngine
{
    public abstract class AbstractUIController : Controller {
        public abstract List<Panel> Panels { get; set; }
        public override void Initialize() {
            Panels = FindObjectsOfType<Panel>().ToList();
            IStartPanel panel = null;
            foreach(var p in Panels) {
                p.Initalize();

                p.Hide();
                if (p is IStartPanel) 
                    panel = p as IStartPanel;
                
                // This runs inside the loop, so once a start panel is found it is shown again
                // after each later panel is hidden.
                if (panel != null)
                    panel.Show();
            }
        }
    }
}
