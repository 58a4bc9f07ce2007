/*
 * Extension methods that spawn a prefab or despawn an object through PoolsManager; the generic
 * Spawn also fetches the requested component from the spawned object.
 */
using UnityEngine;

public static class Extentions
{
    

    public static GameObject Spawn(this GameObject prefabToSpawn, Vector3 pos, Quaternion rot)
    {
        return PoolsManager.Spawn(prefabToSpawn, pos, rot);
    }

    public static T Spawn<T>(this GameObject prefabToSpawn, Vector3 pos, Quaternion rot) where T : Component
    {
        return PoolsManager.Spawn(prefabToSpawn, pos, rot).GetComponent<T>();
    }

    public static void Despawn(this GameObject objToDespawn)
    {
        PoolsManager.Despawn(objToDespawn);
    }
}
