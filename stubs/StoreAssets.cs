// Stand-ins for the store assets that the game uses and no registry serves: DOTween, SWS's spline mover
// for the train carts, RCC's controller (1 starts its engine, 0 stops it) and camera for the horses.
using UnityEngine;

namespace DG.Tweening { }

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool moving;

        public void Resume() => moving = true;
    }
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool engineRunning;

    public void KillOrStartEngine(int start) => engineRunning = start == 1;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
