/*
 * On contact with a Player-tagged collider, calls ResetBoost on the scene's InputSystem, then
 * destroys itself.
 */
using UnityEngine;

public class N2Trigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            FindObjectOfType<InputSystem>().ResetBoost();
            Destroy(gameObject);
        }
    }
}
