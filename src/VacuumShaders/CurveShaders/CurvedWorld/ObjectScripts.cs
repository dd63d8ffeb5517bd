/*
 * Moves a pooled obstacle or pickup along PathManager.moveVector on every physics step, scaled by
 * the shared path speed and its own factor of 8. When it touches a "Boundary" trigger, it hands
 * itself back to ObjectHandler's pool by index.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

namespace VacuumShaders.CurveShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
    public class ObjectScripts : MonoBehaviour
    {
        /// <summary>
        /// Position in ObjectHandler's pool, assigned there when the object is created.
        /// </summary>
        public int index;
        float speed = 8f;


        private void FixedUpdate()
        {
            transform.position = transform.position + (PathManager.moveVector * PathManager.get.speed) * Time.deltaTime * speed;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Boundary"))
            {
                ObjectHandler.instance.DestroyObject(index);
            }
        }

    }
}
