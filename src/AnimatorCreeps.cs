using UnityEngine;

/// <summary>
/// A creep's animation; enabled only while the player is near (TriggerScript).
/// </summary>
public class AnimatorCreeps : MonoBehaviour
{
    public bool isAnimationUsed;
}
