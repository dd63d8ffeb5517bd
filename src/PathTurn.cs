/*
 * Bends the curved world sideways in a fixed cycle. Starting 30 seconds in and then every 10
 * seconds, UpdateDirection steps through Center, Left, LeftToCenter, Right and RightToCenter. Each
 * frame while the player object is active, Update moves the controller's _V_CW_Bend_Y toward that
 * state's limit at one unit per second. PathTurnReset zeroes the bend and the direction but leaves
 * the cycle counter where it is.
 */
using UnityEngine;

public enum Direction
{
    Center,
    Left,
    LeftToCenter,
    Right,
    RightToCenter
}

public class PathTurn : MonoBehaviour
{
    VacuumShaders.CurvedWorld.CurvedWorld_Controller curvedWorld;

    public Direction currentDirection;
    /// <summary>
    /// Holds the next state to apply, 0 to 4, and wraps in UpdateDirection.
    /// </summary>
    int current;
    // Start is called before the first frame update
    void Start()
    {
        // A CurvedWorld_Controller must exist in the scene, because every turn method writes to
        // it.
        curvedWorld = FindObjectOfType<VacuumShaders.CurvedWorld.CurvedWorld_Controller>();
        InvokeRepeating("UpdateDirection",30,10);
       
    }


    void UpdateDirection()
    {

        if (current == 0)
        {
            currentDirection = Direction.Center;
        }
        else if (current == 1)
        {
            currentDirection = Direction.Left;
        }
        else if (current == 2)
        {
            currentDirection = Direction.LeftToCenter;
        }
        else if (current == 3)
        {
            currentDirection = Direction.Right;
        }
        else if (current == 4)
        {
            currentDirection = Direction.RightToCenter;
        }
        // After state 4 (RightToCenter) the counter goes back to 0 (Center).
        current = (current + 1) % 5;
    }

    // Update is called once per frame
    void Update()
    {
        // While the player is hidden, for example during Timer's countdown, the bend stays where
        // it is.
        if (_GameManager.Instance.player.activeSelf)
        {
            if (currentDirection == Direction.Center)
            {
                //Do Nothig
            }
            else if (currentDirection == Direction.Left)
            {
                LeftTurn();
            }
            else if (currentDirection == Direction.LeftToCenter)
            {
                LeftToCenter();
            }
            else if (currentDirection == Direction.Right)
            {
                RightTurn();
            }
            else if (currentDirection == Direction.RightToCenter)
            {
                RightToCenter();
            }
        }
    }

    void LeftTurn()
    {
        // The check runs before the add, so the bend can pass 8 by one frame's step, as in 7.99 +
        // 0.02 = 8.01.
        if (curvedWorld._V_CW_Bend_Y <= 8)
        {
            curvedWorld._V_CW_Bend_Y += Time.deltaTime;
        }
    }


    void RightTurn()
    {
        if (curvedWorld._V_CW_Bend_Y >= -8)
        {
            curvedWorld._V_CW_Bend_Y -= Time.deltaTime;
        }

    }


    void LeftToCenter()
    {
        // Stops after the bend first goes below zero, which can leave it slightly negative.
        // RightToCenter is the mirror of this.
        if (curvedWorld._V_CW_Bend_Y >= 0)
        {
            curvedWorld._V_CW_Bend_Y -= Time.deltaTime;
        }
        
    }

    void RightToCenter()
    {
        if (curvedWorld._V_CW_Bend_Y <= 0)
        {
            curvedWorld._V_CW_Bend_Y += Time.deltaTime;
        }
    }

    public void PathTurnReset()
    {
       // current is not reset, so the cycle picks up at its next state on the following tick.
       curvedWorld._V_CW_Bend_Y = 0;
        currentDirection = Direction.Center;

    }
}
