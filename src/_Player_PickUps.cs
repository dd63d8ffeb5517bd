/*
 * Sorts each trigger the player enters by the other collider's tag and acts on it. Coins add to
 * the score, fire tags end the run, and power-ups start an effect and schedule its end with
 * Invoke. Most state lives on _GameManager. This component keeps the double-coin flag and a magnet
 * count for the current run.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

/// <summary>
/// What the player touches, found by the other object's tag: coins, obstacles and power-ups.
/// Power-up durations come from the upgrade store.
/// </summary>
public class _Player_PickUps : MonoBehaviour
{
    /// <summary>
    /// This is set in Awake, so whichever component woke last is the one other code reaches.
    /// </summary>
    public static _Player_PickUps pickUps;
    public Transform _Coin_Picker;

    bool isDoubleCoins;
    /// <summary>
    /// This counts magnets picked since the last death and is reset only when fire ends the run.
    /// </summary>
    int magnetsThisRun;

    void Awake()
    {
        pickUps = this;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("coin"))
        {
            other.gameObject.SetActive(false);
            // With double coins on, each coin counts 2; otherwise it counts 1.
            _ScoreManager.Instance.Coins_Update(isDoubleCoins ? 2 : 1);
        }
        else if (other.CompareTag("Fire") || other.CompareTag("LFire") || other.CompareTag("RFire"))
        {
            // The shield lets the player pass, and a player already dead dies only once.
            if (!_GameManager.Instance.shieldPrefab.activeSelf && !_GameManager.Instance.isPlayerDead)
            {
                magnetsThisRun = 0;
                _GameManager.Instance.GameOver();
            }
        }
        else if (other.CompareTag("Magnet"))
        {
            other.gameObject.SetActive(false);
            _GameManager.Instance.magnetOn = true;
            _GameManager.Instance.isMagnetPick = true;
            _GameManager.Instance.magnetBar.SetActive(true);
            _GameManager.Instance.MagnetWall.SetActive(true);
            // A new magnet cancels the pending stop, which restarts the timer. With a magnet time
            // of 10 and a second magnet at 6 seconds, the magnet ends at 16, not 10.
            CancelInvoke("StopMegnet");
            Invoke("StopMegnet", _StoreManagers.instance._MagnetsTime);
            magnetsThisRun++;
            ObjectiveManager.Instance.UpdateObjective(magnetsThisRun, "Magnets");
        }
        else if (other.CompareTag("Shield"))
        {
            other.gameObject.SetActive(false);
            _GameManager.Instance.shieldPrefab.SetActive(true);
            Invoke("ShieldOff", _StoreManagers.instance._ShieldTime);
        }
        else if (other.CompareTag("Booster"))
        {
            other.gameObject.SetActive(false);
            PathManager.get.Booster();
            // The booster reset is invoked on PathManager itself, so it runs there after
            // _BoosterTime seconds.
            PathManager.get.Invoke("BoosterReset", _StoreManagers.instance._BoosterTime);
        }
        else if (other.CompareTag("DoubleCoins"))
        {
            other.gameObject.SetActive(false);
            isDoubleCoins = true;
            // Invoke takes _DoubleCoinsDistance as a delay in seconds.
            Invoke("DoubleCoinsOff", _StoreManagers.instance._DoubleCoinsDistance);
        }
        else if (other.CompareTag("RedDiamond"))
        {
            other.gameObject.SetActive(false);
            _ScoreManager.Instance.UpdateRedDiamonds();
            // The objective receives _ScoreManager's RedDiamonds as read after UpdateRedDiamonds
            // has run.
            ObjectiveManager.Instance.UpdateObjective(_ScoreManager.Instance.RedDiamonds, "RedDiamonds");
        }
    }

    public void StopMegnet()
    {
        _GameManager.Instance.magnetOn = false;
        _GameManager.Instance.magnetBar.SetActive(false);
        _GameManager.Instance.MagnetWall.SetActive(false);
    }

    void ShieldOff()
    {
        _GameManager.Instance.shieldPrefab.SetActive(false);
    }

    void DoubleCoinsOff()
    {
        isDoubleCoins = false;
    }
}
