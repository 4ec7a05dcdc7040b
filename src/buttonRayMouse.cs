using UnityEngine;

// Button of the mouse-driven screens (settings, help, zones, garage): the same as buttonRay.
[System.Serializable]
public class buttonRayMouse : buttonRay
{
}
