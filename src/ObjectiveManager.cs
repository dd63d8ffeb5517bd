/*
 * Tracks a fixed set of objectives, each a string made of a number and a stat name, mirrored by
 * toggles in _ListOfObjectives at matching indexes. UpdateObjective marks a matching objective
 * done, shows it in one of three pop-up toggles and raises isObjectiveClear. GameOver copies the
 * toggle states into a bool array saved under "OBJ" through PlayerPrefsArray, and Awake loads that
 * array back into the toggles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake.
    /// </summary>
    public static ObjectiveManager Instance;
    public Toggle[] showUpToggle;


    /// <summary>
    /// Filled by Init. The position of each entry decides which toggle in _ListOfObjectives it
    /// drives, so the two lists must line up in order.
    /// </summary>
    public List<string> _ObjectiveList;
    public List<Toggle> _ListOfObjectives;

    string Distance = "Distance";
    string Coins = "Coins";
    string Magnet = "Magnets";
    string Diamond = "RedDiamonds";
    string Points = "Points";


    List<bool> isObjectiveComplete = new List<bool>();

    public bool isObjectiveClear;

    int showIndex;
    private void Awake()
    {
        Instance = this;
        Init();
        
        isObjectiveComplete = GetObjectives().ToList();
        // Toggles are restored only when the saved array has more than one entry, and the saved
        // array must be no longer than _ListOfObjectives.
        if (isObjectiveComplete.Count > 1)
        {
            for (int i =0; i < isObjectiveComplete.Count; i++)
            {
                _ListOfObjectives[i].isOn = isObjectiveComplete[i];
            }
        }
    }

    void Init()
    {
        // Each key is the number joined to the name, so 500 + "Distance" gives "500Distance".
        _ObjectiveList.Add(500 + Distance);
        _ObjectiveList.Add(100 + Coins);
        _ObjectiveList.Add(25000 + Points);
        _ObjectiveList.Add(1000 + Distance);
        _ObjectiveList.Add(500 + Coins);
        _ObjectiveList.Add(50000 + Points);
        _ObjectiveList.Add(2000 + Distance);
        _ObjectiveList.Add(2 + Magnet);
        _ObjectiveList.Add(2+Diamond);
        _ObjectiveList.Add(1000 + Coins);
        _ObjectiveList.Add(3000 + Distance);
        _ObjectiveList.Add(100000 + Points);
        _ObjectiveList.Add(5 + Magnet);
        _ObjectiveList.Add(5 + Diamond);
        _ObjectiveList.Add(200000 + Points);
        _ObjectiveList.Add(7+Diamond);
        _ObjectiveList.Add(1500 + Coins);
        _ObjectiveList.Add(4000 + Distance);
        _ObjectiveList.Add(7 + Magnet);
        _ObjectiveList.Add(400000 +Points);
        _ObjectiveList.Add(10 + Diamond);
        _ObjectiveList.Add(2000 + Coins);
        _ObjectiveList.Add(2500+Coins);
        _ObjectiveList.Add(10+Magnet);
    }
    public void UpdateObjective(int key, string value)
    {
        // Only an exact match counts. UpdateObjective(1000, "Coins") finds "1000Coins" at index 9,
        // while 999 matches nothing. Magnet entries use the text "Magnets".
        string objective = key + value;
        if (_ObjectiveList.Contains(objective))
        {
            int index = _ObjectiveList.IndexOf(objective);
            // An objective that is already ticked is ignored, so each one is announced only once.
            if (_ListOfObjectives[index].isOn)
            {
                return;
            }
            else
            {
                _ListOfObjectives[index].isOn = true;
                UpdateShowObjective(key, value);
                isObjectiveClear = true;
            }
        }
    }

    void UpdateShowObjective(int key, string value)
    {
        // showIndex runs from 0 to 2, filling three pop-up slots. Once all three are used, this
        // call only sets showIndex back to 0, and the next completion reuses slot 0.
        if (showIndex <= 2)
        {
            showUpToggle[showIndex].gameObject.SetActive(true);
            showUpToggle[showIndex].GetComponentInChildren<Text>().text = key + " " + value;
            showUpToggle[showIndex].isOn = true;
            showIndex++;
        }
        else
        {
            showIndex = 0;
            
        }

    }

   

    public void GameOver()
    {
        // The list is rebuilt from the current toggle states, so the saved array always follows
        // _ListOfObjectives in order and length.
        isObjectiveComplete.Clear();
        for (int i =0; i < _ListOfObjectives.Count;i++)
        {
            isObjectiveComplete.Add(_ListOfObjectives[i].isOn);
        }

        SaveObjectives(isObjectiveComplete.ToArray());
    }

    public void Reset()
    {
        // Clears only the flag. The toggles and showIndex stay as they are.
        isObjectiveClear = false;
    }

    bool[] GetObjectives()
    {
        return PlayerPrefsArray.GetBoolArray("OBJ");
    }

    void SaveObjectives(bool[] value)
    {
        PlayerPrefsArray.SetBoolArray("OBJ", value);
    }
}
