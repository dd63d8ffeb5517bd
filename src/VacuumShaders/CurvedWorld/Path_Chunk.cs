/*
 * Scrolls one path segment toward the player and refills it each time it is recycled. Update moves
 * it along PathManager.moveVector at ten times the shared speed. When FixedUpdate finds it past z
 * = -120, it asks PathManager to move it ahead, destroys its previous coins and power-up, and
 * spawns a new coin group and power-up as children.
 */
using System;
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Move Element")]
    public class Path_Chunk : MonoBehaviour
    {
        public GameObject[] coins;
        public Transform Coinspawner;
        public GameObject[] powerUps;
        public GameObject[] PowerUpSpawnPos;
        GameObject spawnedCoins;
        GameObject spawnedPowerUp;
        int number;
        int nextCoinsIndex;
        private void Start()
        {


            if (coins == null)
            {
                return;
            }
            // A chunk tagged "1" gets no pickups when first placed, but it does get them after
            // each recycle.
            if (gameObject.CompareTag("1"))
            {
                
            }
            else
            {
                SpawnObject();
            }
        }

        private void Update()
        {
            // Translate works in the chunk's own local space.
            transform.Translate(PathManager.moveVector * PathManager.get.speed * Time.deltaTime * 10);
        }

        private void FixedUpdate()
        {
            if (transform.position.z < -120)
            {

                PathManager.get.DestroyChunk(this);
                Destroy(spawnedCoins);
                Destroy(spawnedPowerUp);
                CoinsSpawner();
                PowerUpSpawner();
            }
        }

        void CoinsSpawner()
        {
            // Spawns the group chosen last time and only then picks the next one, so the first
            // spawn always uses coins[0].
            spawnedCoins = Instantiate(coins[nextCoinsIndex]);

            nextCoinsIndex = UnityEngine.Random.Range(0, coins.Length);

            spawnedCoins.transform.position = Coinspawner.transform.position;
            // Parenting makes the coins scroll with the chunk.
            spawnedCoins.transform.SetParent(gameObject.transform);
        }


        void PowerUpSpawner()
        {
            if (powerUps.Length == 0)
            {
                return;

            }
            spawnedPowerUp = Instantiate(powerUps[UnityEngine.Random.Range(0,powerUps.Length)]);
            // The prefab and the spawn point are chosen separately, and the power-up is placed 1.5
            // units above the point.
            spawnedPowerUp.transform.position = PowerUpSpawnPos[UnityEngine.Random.Range(0, PowerUpSpawnPos.Length)].transform.position + new Vector3(0, 1.5f, 0);
            spawnedPowerUp.transform.parent = gameObject.transform;

        }
        void SpawnObject()
        {

            CoinsSpawner();
            PowerUpSpawner();

        }
    }
}
