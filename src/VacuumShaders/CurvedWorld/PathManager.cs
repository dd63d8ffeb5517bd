/*
 * Builds and scrolls the endless path. Path_Chunk_Generation lays out every prefab in chunks end
 * to end, chunkSize apart along z at y = -9, under this transform. Each chunk moves itself and,
 * once it has passed the player, calls DestroyChunk, which moves it to one chunkSize beyond
 * lastChunk so the same set keeps recycling. speed is the shared scroll rate that Path_Chunk and
 * ObjectScripts read, and that StopGame, ResumeGame, Booster and Reset overwrite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace VacuumShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Scene Manager")]
    public class PathManager : MonoBehaviour
    {
        public static PathManager get;

        public static float chunkSize = 114.22f;
        /// <summary>
        /// Everything scrolls toward -z, past the player.
        /// </summary>
        public static Vector3 moveVector = new Vector3(0, 0, -1);

       
        public float speed;
        public GameObject[] chunks;
        /// <summary>
        /// The chunk farthest ahead. The next recycled chunk is placed one chunkSize beyond it.
        /// </summary>
        public static GameObject lastChunk;

        List<GameObject> pathList = new List<GameObject>();

        List<Material> listMaterials;

        public GameObject initial_Chunk;

        void Awake()
        {
           
               get = this;           
        }

        public void StartGame()
        {
            Path_Chunk_Generation();           
        }

        public void ReGeneratePath()
        {
            // DetachChildren only unparents the old chunks. They stay in the scene and keep
            // moving.
            transform.DetachChildren();

            Path_Chunk_Generation();
        }

        public void GameOver()
        {
            transform.DetachChildren();
        }

        void Path_Chunk_Generation()
        {
            for (int i = 0; i < chunks.Length; i++)
            {
                GameObject chunk = Instantiate(chunks[i]);              
                // With three prefabs the chunks land at z = 0, 114.22 and 228.44, and the last of
                // them becomes lastChunk.
                chunk.transform.position = new Vector3(0, -9, i * chunkSize);
                lastChunk = chunk;
                chunk.transform.SetParent(transform);
            }
        }

        public void DestroyChunk(Path_Chunk moveElement)
        {
            // If lastChunk is at z = 228.44, the recycled chunk moves to 342.66 and becomes the
            // new lastChunk.
            Vector3 pos = lastChunk.transform.position;
            pos.z += chunkSize;

            lastChunk = moveElement.gameObject;
            lastChunk.transform.position = pos;
            SpeedIncrease();
        }

        float currentSpeed;
        void SpeedIncrease()
        {
            // Once speed passes 1.7 the player animation runs at 1.1, and nothing here sets it
            // back.
            if (speed > 1.7)
            {
                PlayerMovement.instance.playerAnimations.speed = 1.1f;
            }
            // speed rises by deltaTime × 1.75 for each recycled chunk, not per second. At a
            // deltaTime of 0.02 that adds 0.035. It keeps rising until it passes 2.2, or 2.3 once
            // the distance is over 3000.
            if (_ScoreManager.Instance._DistanceCovered > 3000)
            {
                if (speed <= 2.3f)
                    speed += Time.deltaTime * 1.75f;

            }
            else
            {
                if (speed <= 2.2f)
                    speed += Time.deltaTime * 1.75f;
            }
        }

        public void Booster()
        {
            speed = 3f;
        }
        public void BoosterReset()
        {
            // Always returns to 1.75, whatever the speed was before the boost.
            speed = 1.75f;
        }

        public void Reset()
        {
            speed = 1f;
        }

        public void StopGame()
        {
            // The saved value is what ResumeGame puts back.
            currentSpeed = speed;
            speed = 0;
        }

        public void ResumeGame()
        {
            speed = currentSpeed;
        }
    }
}
