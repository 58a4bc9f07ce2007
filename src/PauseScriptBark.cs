/*
 * Toggles a pause panel and freezes or resumes game time together, so that every scene starts
 * unpaused.
 */
using UnityEngine;

public class PauseScriptBark : MonoBehaviour
{
    private bool state;
    public GameObject pauseMenuPanel;
    /// <summary>
    /// Time.timeScale is global and survives scene loads, so it is reset to normal speed here.
    /// </summary>
    void Awake()
    {
        Time.timeScale = 1;
    }

   

	// Use this for initialization
	void Start ()
    {
        if (pauseMenuPanel != null)
        {
            pauseMenuPanel.SetActive(state);
        }
        else
        {
            Debug.LogError("Не задана панель меню паузы");
        }
	}

    // паузы игры
    public void pauseUnPause()
    {
        state = !state;
        pauseMenuPanel.SetActive(state);
        if (state)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
