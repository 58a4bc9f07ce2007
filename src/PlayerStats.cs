/*
 * Holds the player's health, warmth and food; SetStartStats, run on Start and callable again,
 * copies the start values in, and GetDamage only lowers health.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public int startHealth = 100;
    public float startWarmLevel = 100;
    public int startEat = 100;

    public int health;
    public float curWarmLevel;
    public int curEat;

    void Start()
    {
        SetStartStats();
    }

    public void SetStartStats()
    {
        health = startHealth;
        curWarmLevel = startWarmLevel;
        curEat = startEat;
    }

    public void GetDamage(int damage)
    {
        health -= damage;
    }
}
