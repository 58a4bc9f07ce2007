using UnityEngine;

/// <summary>
/// The player's damage to trees, creeps and rocks; an equipped weapon adds to it.
/// </summary>
public class PlayerAttack : MonoBehaviour
{
    public bool isRanged;
    public int treeDamage = 1;
    public int creepDamage = 1;
    public int rockDamage = 1;
}
