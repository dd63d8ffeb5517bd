/*
 * Runs the 3-2-1-Go countdown shown before play resumes, and blinks the more-games button.
 * StartTimer and RestartWait both lock the HUD, hide the player, pause gameplay sounds and run a
 * four-second coroutine that ticks once a second. When it ends, both show the player, schedule
 * PlayerMovement.SetIsTriger half a second later so steering comes back, and unlock the HUD.
 * StartTimer resumes PathManager at its saved speed, while RestartWait sets it to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public class Timer : MonoBehaviour
{
    public static Timer instance;
    public Text timerText;
    public GameObject Player;
    public Image moreGamesBtn;
    public Sprite moreGamesImage1;
    public Sprite moreGamesImage2;

    public CanvasGroup hud;

    private void Awake()
    {
        instance = this;
        // Swaps the sprite every 0.7 seconds, starting 0.2 seconds after Awake.
        InvokeRepeating("ChangeMoreGamesSprite",0.2f,0.7f);
    }


    void ChangeMoreGamesSprite()
    {
        // If the button shows neither sprite, the first tick sets moreGamesImage1.
        if (moreGamesBtn.sprite == moreGamesImage1)
        {
            moreGamesBtn.sprite = moreGamesImage2;
        }
        else
        {
            moreGamesBtn.sprite = moreGamesImage1;

        }
    }

    public void StartTimer()
    {
        hud.interactable = false;
        // Hiding the player also freezes PathTurn, which only bends the world while the player is
        // active.
        Player.SetActive(false);
        timerText.gameObject.SetActive(true);
        
        _SoundManager.Instance.Pause_Resume_GameplaySounds(true);
        StartCoroutine(WaitTimer());
    }

    IEnumerator WaitTimer()
    {

       

        timerText.text = 3.ToString();
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);

        timerText.text = 2.ToString();
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);

        timerText.text = 1.ToString();
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);
        // Here the last tick sounds before "Go!!" is shown, while WaitTime shows the text first.
        // Both coroutines tick four times.
        _SoundManager.Instance.TickSound();
        timerText.text = "Go!!";
        yield return new WaitForSeconds(1f);

        timerText.gameObject.SetActive(false);
        Player.SetActive(true);
        // SetIsTriger clears PlayerMovement.isTriger, which lets tilt steering run again.
        PlayerMovement.instance.Invoke("SetIsTriger", .5f);
        hud.interactable = true;
        // ResumeGame restores the speed that PathManager.StopGame saved.
        PathManager.get.ResumeGame();

        _SoundManager.Instance.Pause_Resume_GameplaySounds(false);
    }

    public void RestartWait()
    {
        hud.interactable = false;

        Player.SetActive(false);
        timerText.gameObject.SetActive(true);
        _SoundManager.Instance.Pause_Resume_GameplaySounds(true);

        StartCoroutine(WaitTime());
    }


    IEnumerator WaitTime()
    {
        timerText.text = 3.ToString();
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);

        timerText.text = 2.ToString();
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);

        timerText.text = 1.ToString();
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);

        timerText.text = "Go!!";
        _SoundManager.Instance.TickSound();
        yield return new WaitForSeconds(1f);

        timerText.gameObject.SetActive(false);
        Player.SetActive(true);
        PlayerMovement.instance.Invoke("SetIsTriger", .5f);
        hud.interactable = true;
        _SoundManager.Instance.Pause_Resume_GameplaySounds(false);
        // Reset sets the path speed to 1 instead of a saved value, so SpeedIncrease has to raise
        // it again from there.
        PathManager.get.Reset();
    }
}
