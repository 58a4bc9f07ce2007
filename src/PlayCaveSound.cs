/*
 * Flips an in-cave flag each time a Player-tagged collider enters the trigger, and stops the sound
 * system's AudioSource on entering.
 */
using UnityEngine;

public class PlayCaveSound : MonoBehaviour
{
    public bool isInCave;
    public GameObject soundSystem;
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            isInCave = !isInCave;
            if (isInCave)
            {
                soundSystem.GetComponent<AudioSource>().Stop();
            }
        }
    }
    
}
