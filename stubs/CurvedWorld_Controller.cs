// Stand-in for the Curved World shader asset's controller, a renderer part that cannot be had
// here: it holds the bend that PathTurn sets; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_Y;
    }
}
