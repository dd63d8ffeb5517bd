/*
 * Tutorial trigger: when the Player enters, this object's tag picks the TutorialManager prompt.
 * Tag "5" shows the slide prompt and then ends the tutorial, and any other tag shows the tilt
 * prompt.
 */
using UnityEngine;

public class _Utility : MonoBehaviour
{

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			if (this.gameObject.tag == "Slide") {
				TutorialManager.Instance.SlideText ();
			} else if (this.gameObject.tag == "Jump") {
				TutorialManager.Instance.JumpText ();
			} else if (this.gameObject.tag == "5") { 
				TutorialManager.Instance.SlideText ();
				TutorialManager.Instance.TutorailOff ();

			} else {
				TutorialManager.Instance.TiltLeftRight ();
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
	}
}
