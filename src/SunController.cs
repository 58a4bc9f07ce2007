using UnityEngine;

/// <summary>
/// The sun's day: Start puts it at its morning angle, and each frame turns it about x, a full turn
/// in dayLength seconds.
/// </summary>
public class SunController : MonoBehaviour
{
    public float dayLength = 600;
    public float morningAngle = 10;
    float angle;

    public void Start()
    {
        angle = morningAngle;
        transform.rotation = Quaternion.Euler(angle, 0, 0);
    }

    void Update()
    {
        angle += 360 * Time.deltaTime / dayLength;
        transform.rotation = Quaternion.Euler(angle, 0, 0);
    }
}
