/*
 * A panel with no setup of its own; it relies on Panel's show and hide.
 */
using UnityEngine;

namespace CarEngine {
    public class Map : Panel {
        public override void Initalize() {
        }
    }
}
