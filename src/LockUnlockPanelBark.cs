using UnityEngine;

/// <summary>
/// Hides the attack button while an item is being placed, and shows it again.
/// </summary>
public class LockUnlockPanelBark : MonoBehaviour
{
    public GameObject attackButton;

    public void lockAttackButton()
    {
        attackButton.SetActive(false);
    }

    public void UnlockAttackButton()
    {
        attackButton.SetActive(true);
    }
}
