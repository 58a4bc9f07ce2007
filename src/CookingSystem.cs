using System.Collections;
using UnityEngine;

/// <summary>
/// A placed pot: it heats up a degree a second to maxTemperature, and the player inside its trigger
/// cooks on it.
/// </summary>
public class CookingSystem : MonoBehaviour
{
    public static int maxTemperature = 100;
    public int temperature;

    void Start()
    {
        StartCoroutine(heating());
    }

    IEnumerator heating()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (temperature < maxTemperature)
            {
                temperature++;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            var equipSystem = other.GetComponent<PlayerEquipSystemBark>();
            equipSystem.cookingPot = gameObject;
            equipSystem.cookingButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerEquipSystemBark>().cookingButton.SetActive(false);
        }
    }
}
