/*
 * Plays the attached AudioSource over and over, starting its clip again after each full play plus
 * a pause of delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundWithDelay : MonoBehaviour
{
    private AudioSource audioSource;
    public int delay;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    // Use this for initialization
    IEnumerator Start()
    {
        while (true)
        {
            audioSource.Play();
            // Example: a 3-second clip with a delay of 2 starts again every 5 seconds.
            yield return new WaitForSeconds(audioSource.clip.length + delay);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
