using UnityEngine;

/// <summary>
/// The kind of a placeable object, by name ("House1", "Bed", ...).
/// </summary>
public class TypeHolder : MonoBehaviour
{
    public string nameObject;
}
