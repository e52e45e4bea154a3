/*
 * Controller with empty Initialize, Subscribe and UnSubscribe hooks, so it adds no behaviour.
 */
using UnityEngine;

namespace CarEngine
{
    public class SoundController : Controller
    {
        public override void Initialize()
        {
        }

        public override void Subscribe()
        {
        }

        public override void UnSubscribe()
        {
        }
    }
}
