using UnityEngine;

/// <summary>
/// Keeps the player's position (PosX, PosY, PosZ) and equipment, and puts the player back there when
/// the island starts again.
/// </summary>
public class SavePlayerPosition : MonoBehaviour
{
    void Awake()
    {
        if (PlayerPrefs.HasKey("PosX"))
        {
            GameObject.FindGameObjectWithTag("Player").transform.position =
                new Vector3(PlayerPrefs.GetFloat("PosX"), PlayerPrefs.GetFloat("PosY"), PlayerPrefs.GetFloat("PosZ"));
        }
    }

    public void savePlayerPosition()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        PlayerPrefs.SetFloat("PosX", player.transform.position.x);
        PlayerPrefs.SetFloat("PosY", player.transform.position.y);
        PlayerPrefs.SetFloat("PosZ", player.transform.position.z);
        player.GetComponent<PlayerEquipSystemBark>().saveEquipedObjects();
    }
}
