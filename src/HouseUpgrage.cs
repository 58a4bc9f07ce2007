/*
 * While a Player-tagged collider is inside this trigger, flags the player as inside and, if
 * Upgradable, shows the player's upgrade button with this object as the target.
 */
using UnityEngine;

public class HouseUpgrage : MonoBehaviour
{

    public int CurrentGrade;

    public bool Upgradable = true;

    GameObject player;

    void Start()
    {

        // The player is cached once at start, so both trigger handlers act on this reference
        // rather than on the entering collider.
        player = MySingletonClass.Instance.referencePlayer;

    }


    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            if (Upgradable)
            {
                player.GetComponent<PlayerEquipSystemBark>().upgradeButton.SetActive(true);
                player.GetComponent<PlayerEquipSystemBark>().upgradeItem = gameObject;
            }

            MySingletonClass.Instance.isPlayerInside = true;


        }


    }
    void OnTriggerExit(Collider collider)
    {

        if (collider.CompareTag("Player"))
        {
            if (Upgradable)
            {
                player.GetComponent<PlayerEquipSystemBark>().upgradeButton.SetActive(false);
            }
            // isPlayerInside is cleared whether or not this object is upgradable.
            MySingletonClass.Instance.isPlayerInside = false;
        }


    }
}
