/*
 * When a trigger is entered, sets the parent Animator's "Yes" bool only if the collider is the
 * player. Any entry also clears that bool four seconds later.
 */
using UnityEngine;

public class Object_Droping : MonoBehaviour
{
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            GetComponentInParent<Animator>().SetBool("Yes", true);
        }

        Invoke("ResetObject", 4f);
    }

    void ResetObject()
    {
        GetComponentInParent<Animator>().SetBool("Yes", false);
    }


}
