/*
 * Exposes quitApp, which closes the running application through Application.Quit.
 */
using UnityEngine;

public class QuitBark : MonoBehaviour {
    void Start () {
	}
    void Update () {		
	}
    public void quitApp()
    {
        Application.Quit();
    }
}
