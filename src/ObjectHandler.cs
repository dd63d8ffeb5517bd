/*
 * Pools one inactive instance of each prefab in objectsToSpwn under this transform, then on a
 * repeating timer activates one of them at a random depth between minRange and maxRange. Each
 * pooled object is told its list index, so its ObjectScripts can hand it back through
 * DestroyObject, which only deactivates it. The x and y of a placed object depend on its tag:
 * fixed lanes for the fire tags, a random x for coins and everything else.
 */
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurveShaders.CurvedWorld;

[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
public class ObjectHandler : MonoBehaviour
{
    public GameObject[] objectsToSpwn;
    public float spwningTime;

    float time;

    /// <summary>
    /// Set in Start, and ObjectScripts reach the pool through it.
    /// </summary>
    public static ObjectHandler instance;

    List<GameObject> objectList = new List<GameObject>();
    public float maxRange;
    public float minRange;
    int nextIndex;


    void Start()
    {
        instance = this;

        // InvokeRepeating takes the interval once, so changing spwningTime after Start does not
        // change the spawn rate.
        time = spwningTime;
        for (int i = 0; i < objectsToSpwn.Length; i++)
        {
            GameObject pooled = Instantiate(objectsToSpwn[i]);
            // Each prefab must carry an ObjectScripts component, which keeps this index for
            // DestroyObject.
            pooled.GetComponent<ObjectScripts>().index = i;
            pooled.SetActive(false);
            pooled.transform.SetParent(transform);
            objectList.Add(pooled);
        }

        InvokeRepeating("ObjectPosition", 0,time);

    }


    void ObjectPosition()
    {
        int random = nextIndex;
        // lastIndex is the slot before nextIndex, which is the one activated on the previous call.
        // With 4 objects and nextIndex 0 it is 3, and the loop redraws until it gets something
        // else, so the same object is never picked twice in a row. With one object the loop is
        // skipped.
        int lastIndex = (nextIndex + objectList.Count - 1) % objectList.Count;
        while (objectList.Count > 1)
        {
            random = Random.Range(0, objectList.Count);
            if (lastIndex != random)
            {
                nextIndex = random;
                break;
            }

        }

        GameObject picked = objectList[nextIndex];

        if (picked.CompareTag("Fire"))
        {
            picked.transform.position = new Vector3(0, 0, Random.Range(minRange, maxRange));

        }
        else if (picked.CompareTag("LFire"))
        {
            picked.transform.position = new Vector3(-1.5f, 0, Random.Range(minRange, maxRange));
        }
        else if (picked.CompareTag("RFire"))
        {
            picked.transform.position = new Vector3(1.5f, 0, Random.Range(minRange, maxRange));
        }
        else if (picked.CompareTag("coin"))
        {
            picked.transform.position = new Vector3(Random.Range(-2f, 2f), 0.7f, Random.Range(minRange, maxRange));
        }
        else
        {
            picked.transform.position = new Vector3(Random.Range(-2f, 2f), 2, Random.Range(minRange, maxRange));
        }

        // Activating an object that is already active only moves it to the new position.
        objectList[nextIndex].SetActive(true);

        // Advancing past the pick makes it the next call's lastIndex. Picking 2 of 4 sets
        // nextIndex to 3, and lastIndex then works out to 2.
        nextIndex = (nextIndex + 1) % objectList.Count;
    }

    public void DestroyObject(int index)
    {
        objectList[index].SetActive(false);
    }
}
