/*
 * Trigger that fires its callback when a Player-tagged collider enters, then disables itself so it
 * fires once per activation.
 */
using CarEngine;
using UnityEngine;

public class Finish : MonoBehaviour
{
    public System.Action OnFinishReached = () => { };

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            OnFinishReached.Invoke();
            gameObject.SetActive(false);
        }
    }
}
