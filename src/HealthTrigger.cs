/*
 * On contact with a Player-tagged collider, calls its FrontCrash.ChargeHealth and destroys itself.
 */
using UnityEngine;

public class HealthTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            col.GetComponent<FrontCrash>().ChargeHealth();
            Destroy(gameObject);
        }
    }
}
