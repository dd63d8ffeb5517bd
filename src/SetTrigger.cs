/*
 * Deactivates any object tagged "coin" while it stays inside this trigger.
 */
using UnityEngine;

public class SetTrigger : MonoBehaviour
{


    private void OnTriggerStay(Collider coll)
    {
        if(coll.CompareTag("coin"))
        {
            coll.gameObject.SetActive(false);
        }
    }
}
