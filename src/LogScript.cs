/*
 * A trigger that, while pickup is allowed, shows the player's pickup panel when the player enters
 * and hides it when the player leaves.
 */
using UnityEngine;

public class LogScript : MonoBehaviour
{

    public bool isPickupAble;

    void OnTriggerEnter(Collider _collider)
    {
       
        if (isPickupAble && _collider.CompareTag("Player"))
        {
            _collider.GetComponent<PlayerEquipSystemBark>().pickUpPanel.SetActive(true);
            // nearestDrop is not cleared on exit, so it keeps pointing here until another object
            // sets it.
            _collider.GetComponent<PlayerEquipSystemBark>().nearestDrop = gameObject;
        }
    }

    void OnTriggerExit(Collider _collider)
    {
        
        if (isPickupAble && _collider.CompareTag("Player"))
        {
            _collider.GetComponent<PlayerEquipSystemBark>().pickUpPanel.SetActive(false);
        }
    }
}
