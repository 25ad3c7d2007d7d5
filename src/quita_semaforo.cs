/*
 * Deactivates GO_semaforo when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

public class quita_semaforo : MonoBehaviour
{
    public GameObject GO_semaforo;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GO_semaforo.SetActive(false);
        }
    }
}
