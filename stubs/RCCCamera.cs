// Stand-in for the RCC camera asset: RCCCarCamera follows playerCar and RCCCameraOrbit orbits
// target. Only the targets are held; nothing is rendered.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCCameraOrbit : MonoBehaviour
{
    public Transform target;
}
