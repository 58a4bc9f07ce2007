using UnityEngine;

public class RotateItem : MonoBehaviour
{
    DB_Item DBItem;
    public float speed = 40;
    Vector3 axis;//ось вращения
    public enum AxisRotate { forward,up,right }
    public AxisRotate _ar;//ось вращения
    void Start()
    {
        switch (_ar)
        {
            case AxisRotate.forward:
                // The axis is captured once, in world space, at Start, and the item turns about it
                // in world space; later changes to _ar don't update it.
                axis = transform.forward;
                break;
            case AxisRotate.up:
                axis = transform.up;
                break;
            case AxisRotate.right:
                axis = transform.right;
                break;
        }//ось вращения
        DBItem = GetComponent<DB_Item>();
    }

    void Update()
    {
        // Only items lying outside an inventory spin; equipped copies are set inside and stay
        // still.
        if (DBItem._typeObjectInventory == DB_Service.TypeObjectInventory.outside)
        {
            transform.Rotate(axis, speed * Time.deltaTime, Space.World);
        }
    }
}
