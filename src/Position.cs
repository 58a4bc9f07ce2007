/*
 * Keeps a water trigger volume under the player and applies water effects. A Player collider
 * entering starts a cooling loop and water gathering. A head collider entering starts a drowning
 * countdown with an overlay and a slider. The countdown ends when the head leaves above y = -1.5,
 * and the player's effects end when the Player leaves upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityStandardAssets.Water;


public class Position : MonoBehaviour
{
    public Transform thisTran;
    public Transform playerTran;
    public Transform headTran;
    public bool isKill;
    public Slider slider;
    Collider deathCollider;

    public GameObject underwaterImage;

    IEnumerator deathenum;
    IEnumerator coolingenum;
    PlayerEquipSystemBark equipSystem;

    void Start()
    {

        equipSystem = playerTran.GetComponent<PlayerEquipSystemBark>();
        MySingletonClass.Instance.refWater = GetComponent<Water>();


    }

    void Update()
    {
        // Follows the player on x and z while pinning y to 3, because the player's own height
        // cancels out: a player at (10, 8, 4) puts this object at (10, 3, 4).
        thisTran.position = playerTran.position - playerTran.position.y * Vector3.up + Vector3.up * 3;

    }
    void OnTriggerEnter(Collider collider)
    {

        // coolingenum works as a guard like deathenum: a Player that left downwards is still in
        // the water, so its cooling loop (5 warmth per second) and gathering go on, and coming back
        // up starts no second one. Only the upward exit below ends them.
        if (collider.CompareTag("Player") && coolingenum == null)
        {
            coolingenum = cooling();
            StartCoroutine(coolingenum);
            equipSystem.StartGatheringWater();
        }
        if (collider.CompareTag("head") && deathenum == null)
        {
            deathenum = death(collider);
            StartCoroutine(deathenum);

        }
    }
    void OnTriggerExit(Collider collider)
    {
        // Only the head leaving above y = -1.5 ends the countdown.
        if (collider.CompareTag("head") && collider.transform.position.y > -1.5f && deathenum != null)
        {
            StopCoroutine(deathenum);
            deathenum = null;
            underwaterImage.SetActive(false);
            slider.gameObject.SetActive(false);
        }

        if (collider.CompareTag("Player"))
        {


            // With this object held at y = 3, this is true once the player is above 2.7.
            if (playerTran.position.y + 0.3f > thisTran.position.y)
            {
                // This stops every coroutine this component started, not just the cooling loop.
                StopAllCoroutines();
                coolingenum = null;
                equipSystem.FailGatheringWater();
            }
        }
    }
    IEnumerator cooling()
    {

        var playerStats = playerTran.GetComponent<PlayerStats>();
        while (true)
        {
            playerStats.curWarmLevel -= 5;

            yield return new WaitForSeconds(1);

        }
    }
    IEnumerator death(Collider collider)
    {

        // 15 seconds in 0.3 s steps gives about 50 ticks; each tick drains 2.1 warmth (7 per
        // second), and the slider falls from 1 at the first tick toward 0.
        int secondsToDeath = 15;
        float step = 0.3f;

        underwaterImage.SetActive(true);
        // The torch is removed as soon as the head goes under.
        playerTran.GetComponent<PlayerEquipSystemBark>().DestroySecondaryItem(PlayerEquipSystemBark.SecondaryItems.Torch);
        slider.gameObject.SetActive(true);

        deathCollider = collider;
        for (float i = 0; i < secondsToDeath; i += step)
        {
            yield return new WaitForSeconds(step);
            slider.value = (secondsToDeath - i) / secondsToDeath;
            collider.GetComponentInParent<PlayerStats>().curWarmLevel -= 7 * step;
        }
        // If the countdown runs out, 1000 damage is applied to the player's PlayerStats.
        collider.GetComponentInParent<PlayerStats>().GetDamage(1000);
    }
}
