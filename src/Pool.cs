using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab, kept inactive under Instances/&lt;name&gt;_Root until handed out.
/// </summary>
[System.Serializable]
public class Pool
{
    public GameObject prefab;
    public int size;
    public bool allowGrowth;

    List<GameObject> instances = new List<GameObject>();
    GameObject root;

    public void Initialize()
    {
        root = Utils.CreateRoot(prefab.name);
        for (int i = 0; i < size; i++)
        {
            AddInstance();
        }
    }

    GameObject AddInstance()
    {
        GameObject instance = Object.Instantiate(prefab);
        instance.transform.SetParent(root.transform);
        instance.SetActive(false);
        instances.Add(instance);
        return instance;
    }

    /// <summary>
    /// Hands out an inactive copy, a new one when all are out and the pool may grow; else null.
    /// </summary>
    public GameObject Spawn(Vector3 pos, Quaternion rot)
    {
        GameObject instance = instances.Find(i => !i.activeSelf);
        if (instance == null)
        {
            if (!allowGrowth)
            {
                return null;
            }
            instance = AddInstance();
        }
        instance.transform.position = pos;
        instance.transform.rotation = rot;
        instance.SetActive(true);
        return instance;
    }
}
