/*
 * Holds static game-wide event delegates, each preset to an empty lambda so invoking with no
 * subscribers does nothing, plus a win counter.
 */
using UnityEngine;
using _CustomUtilities;

public class _EventManager : PersistentSingleton<_EventManager> {

    public static System.Action<bool> OnGamePaused = (a) => { };
    public static System.Action OnLevelPassed = () => { };
    public static System.Action OnLevelFailed = () => { };
    public static System.Action OnCheckpointAchieved = () => { };
    public static System.Action<bool> OnEnemyTargetLocated = (a) => { };

    public int _winCounter;

}
