using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the hints that the _Utility triggers on the path ask for, until the tutorial has been
/// finished once.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    public GameObject hintPanel;
    public Text hintText;

    bool isTutorialOn;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The tutorial runs only while the key saved by TutorailOff is missing.
    /// </summary>
    public void StartTutorail()
    {
        isTutorialOn = PlayerPrefs.GetInt(_GameManager.Tutorial_key_Prefs, 0) == 0;
    }

    public void SlideText()
    {
        ShowHint("Tap Slide to slide under");
    }

    public void JumpText()
    {
        ShowHint("Tap Jump to jump over");
    }

    public void TiltLeftRight()
    {
        ShowHint("Tilt left and right to steer");
    }

    void ShowHint(string hint)
    {
        if (isTutorialOn)
        {
            hintText.text = hint;
            hintPanel.SetActive(true);
        }
    }

    public void TutorailOff()
    {
        isTutorialOn = false;
        hintPanel.SetActive(false);
        PlayerPrefs.SetInt(_GameManager.Tutorial_key_Prefs, 1);
    }

    public void GameOver()
    {
        hintPanel.SetActive(false);
    }
}
