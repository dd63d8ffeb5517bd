/*
 * Plays the game's audio through two sources set in the scene. The background source is given the
 * menu or gameplay clip and restarted, and can be paused and resumed. The effects source fires
 * single clips with PlayOneShot, so they overlap the music without replacing its clip. Callers
 * reach it through the static Instance.
 */
using UnityEngine;

/// <summary>
/// Music plays on BG_Source and effects play once on SFX_Source.
/// </summary>
public class _SoundManager : MonoBehaviour
{
    public static _SoundManager Instance;

    public AudioSource BG_Source;
    public AudioSource SFX_Source;

    public AudioClip menuMusic, gameplayMusic, buttonClick, tick, jump, slide;

    void Awake()
    {
        // Each wake overwrites this, so with two managers the last one to wake wins.
        Instance = this;
    }

    public void MenuSound()
    {
        BG_Source.clip = menuMusic;
        BG_Source.Play();
    }

    public void Play_Gameplay_Sound()
    {
        BG_Source.clip = gameplayMusic;
        BG_Source.Play();
    }

    public void Play_ButtonClick_Sound()
    {
        SFX_Source.PlayOneShot(buttonClick);
    }

    public void TickSound()
    {
        SFX_Source.PlayOneShot(tick);
    }

    public void JumpSound()
    {
        SFX_Source.PlayOneShot(jump);
    }

    public void SlideSound()
    {
        SFX_Source.PlayOneShot(slide);
    }

    /// <summary>
    /// true pauses the music and false resumes it.
    /// </summary>
    public void Pause_Resume_GameplaySounds(bool pause)
    {
        if (pause)
        {
            BG_Source.Pause();
        }
        else
        {
            BG_Source.UnPause();
        }
    }
}
