/*
 * Activates trigger_final when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

public class establece_final : MonoBehaviour
{
    public GameObject trigger_final;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
                        trigger_final.SetActive(true);
        }
    }
}
