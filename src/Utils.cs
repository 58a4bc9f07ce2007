using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Creates root, into which instances will be included.
    /// </summary>
    public static GameObject CreateRoot(string name)
    {
        // Every root shares one "Instances" parent, found by name among active objects and created
        // if absent.
        GameObject root = GameObject.Find("Instances");

        if (root == null)
        {
            root = new GameObject("Instances");
        }

        // Each call makes a new object, even when the same name is passed again.
        GameObject result = new GameObject(name + "_Root");

        result.transform.SetParent(root.transform);

        return result;


    }
}
