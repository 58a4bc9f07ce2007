/*
 * Saves the game on a timer and on demand. It calls SavePlayerPosition and SaveAndLoad on the same
 * object, then shows saveUI.
 */
using UnityEngine;

public class SaveController : MonoBehaviour
{
    public GameObject saveUI;
	public float timer = 60f;
	public float saveRate = 60f;
    public bool SaveNOW = false;
    // Update is called once per frame
	void Update()
    {                
        // A save runs once Time.time passes timer + saveRate. With both at 60, the first save
        // comes after 120 seconds and the next ones every 60 seconds.
        if (timer + saveRate < Time.time)
        {
            timer = Time.time;
            SaveAll();
        }
        if (SaveNOW)
        {
            SaveAll();
            SaveNOW = false;
        }
    }

    public void SaveAll()
    {
        GetComponent<SavePlayerPosition>().savePlayerPosition();
        GetComponent<SaveAndLoad>().Savefunc();
        if (saveUI != null)
        {
            saveUI.SetActive(true);
        }
        else
        {
            Debug.LogWarning("SaveUI НЕ НАЙДЕН");
        }
    }   
}
