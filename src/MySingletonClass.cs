using UnityEngine;
using UnityStandardAssets.Water;

/// <summary>
/// The scene's one holder of shared references: the player, the water and the sun.
/// </summary>
public class MySingletonClass : Singleton<MySingletonClass>
{
    public GameObject referencePlayer;
    public bool isPlayerInside;
    public Water refWater;
    public SunController refSuncontroller;
}
