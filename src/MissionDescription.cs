/*
 * Panel that shows a mission description by handing its localization ID to a LocalizeText.
 */
using UnityEngine;
using UnityEngine.UI;
using Wazzapps;

namespace CarEngine
{
    public class MissionDescription : Panel
    {
        [SerializeField] LocalizeText local;
        public void SetDiscription(string IdDescription)
        {
            // The translated text is only logged.
            var result = Localizator.Translate(IdDescription);
            local.SetNewID(IdDescription);
            Debug.LogFormat("SetDiscription \n {0}", result);
        }

        public override void Initalize()
        {

        }
    }
}
