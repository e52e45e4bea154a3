/*
 * Base for scene controllers run by Controllers: Initialize first, Subscribe next, UnSubscribe on
 * teardown.
 */
using UnityEngine;

namespace CarEngine {
	public abstract class Controller : MonoBehaviour {
        public bool dontDestroy = false;
		public abstract void Initialize();
		public abstract void Subscribe();
		public abstract void UnSubscribe();
    }
}
