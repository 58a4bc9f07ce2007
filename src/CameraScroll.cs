/*
 * Slides this object along its own left axis each frame at a speed set by the slider, and resets x
 * to 0 once it passes 110.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraScroll : MonoBehaviour
{
    public Slider speedSlider;

    public float moveSpeed = 0.5f;
	void Start ()
    {
        speedSlider.onValueChanged.AddListener((float _value) => {
            ChangeSpeed();
        }
        );
        }

	void Update ()
    {
        // Speed is in units per second, so 0.5 moves the object 0.5 units each second.
        transform.Translate(Vector3.left * (Time.deltaTime * moveSpeed));
        if (transform.position.x > 110)
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
    }
    void ChangeSpeed()
    {
        moveSpeed = speedSlider.value;
    }
}
