using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The registered pools by their prefab; spawning and despawning go through them.
/// </summary>
public static class PoolsManager
{
    static Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

    public static void RegisterPool(Pool pool)
    {
        pools[pool.prefab] = pool;
    }

    public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        return pools[prefab].Spawn(pos, rot);
    }

    /// <summary>
    /// The copy goes back to its pool, inactive, to be handed out again.
    /// </summary>
    public static void Despawn(GameObject obj)
    {
        obj.SetActive(false);
    }
}
