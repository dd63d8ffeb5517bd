/*
 * Drives the runner's sideways tilt steering, jump, slide and death animation. isTriger blocks
 * steering: it starts true, Timer clears it through SetIsTriger after the countdown, and touching
 * a Wall sets it again until the collision ends. While the player is not dead, Update pins y and z
 * every frame so only x can change.
 */
using VacuumShaders.CurveShaders;
using UnityEngine;
using UnityEngine.UI;

namespace VacuumShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Player")]
    public class PlayerMovement : MonoBehaviour
    {

        public static PlayerMovement instance;
        /// <summary>
        /// Starts true, so the player cannot steer until SetIsTriger runs.
        /// </summary>
        public bool isTriger = true;
        bool isNextJump = true;
        Vector3 newPos;

        [HideInInspector]
        public Animator playerAnimations;

        public Text TimerText;
        private void Awake()
        {
            instance = this;
            playerAnimations = GetComponent<Animator>();
        }

        public void SetIsTriger()
        {
            isTriger = false;
        }
        void Update()
        {


            if (!isTriger)
            {

                // Only the direction of device acceleration counts, at 3.5 units per second. A
                // tilt of (0.6, 0, -0.8) already has length 1 and gives 2.1 units per second to
                // the right.
                newPos = new Vector3(Input.acceleration.normalized.x * 3.5f, 0, 0);
                transform.Translate(newPos * Time.deltaTime);
            }
            if (!_GameManager.Instance.isPlayerDead)
            {
                // Pins the player to y = -8.8 and z = -3.2, cancelling any drift from physics.
                transform.position = new Vector3(transform.position.x, -8.8f, -3.2f);
            }
        }

        public void Jump()
        {
            // isNextJump blocks another jump until ResetJump runs 0.2 seconds later.
            if (isNextJump)
            {
                _SoundManager.Instance.JumpSound();
                playerAnimations.SetBool("Jump", true);
                Invoke("ResetJump", 0.2f);
                isNextJump = false;
            }
        }

        void ResetJump()
        {
            playerAnimations.SetBool("Jump", false);

            isNextJump = true;

        }

        /// <summary>
        /// Slide has no guard, so each call plays the sound and schedules its own reset.
        /// </summary>
        public void Slide()
        {
            _SoundManager.Instance.SlideSound();
            playerAnimations.SetBool("Slide", true);
            Invoke("ResetSlide", 0.1f);
        }

        void ResetSlide()
        {
            playerAnimations.SetBool("Slide", false);

        }

        public void GameOver()
        {
            playerAnimations.SetTrigger("Die");
        }

        /// <summary>
        /// Each time the player is enabled, for example by Timer after the countdown, Die is held
        /// true for 0.3 seconds and then cleared by Reset.
        /// </summary>
        private void OnEnable()
        {
            playerAnimations.SetBool("Die", true);
            Invoke("Reset", .3f);
        }

        void Reset()
        {
            playerAnimations.SetBool("Die", false);


        }

        /// <summary>
        /// A wall stops steering until the collision ends. Other collisions leave it as it is.
        /// </summary>
        private void OnCollisionEnter(Collision col)
        {
            if (col.gameObject.CompareTag("Wall"))
            {
                isTriger = true;
            }



        }

        private void OnCollisionExit(Collision col)
        {
            if (col.gameObject.CompareTag("Wall"))
            {
                // Leaving a wall turns steering back on, whether or not SetIsTriger has run.
                isTriger = false;
            }
        }


    }

}
