using System.Collections.Generic;

namespace CarEngine.Auxiliary {
    public static class Tools {
        public static T RandomIn<T>(List<T> list) {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
