using UnityEngine;

/// <summary>
/// The item of a prefab or of a drop lying in the world.
/// </summary>
public class DB_Item : MonoBehaviour
{
    public int id;
    public string nameRes;
    public int count = 1;
    public int durability;
    public int damageScores;
    public DB_Service.TypeOfDamage _typeOfDamage;
    public DB_Service.TypeObjectInventory _typeObjectInventory;

    /// <summary>
    /// Picking up: the item goes into the inventory, its slots show it, and the drop leaves the world.
    /// </summary>
    public void AddItem(InventoryDB inventory)
    {
        inventory.addItem(new ContentOfInventory { id = id, name = nameRes, count = count, durability = durability });
        inventory.creatingSlots();
        inventory.creatingWeaponSlots();
        Destroy(gameObject);
    }
}
