using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's inventory: the rows in dts, shown one slot a row on the item and weapon panels.
/// </summary>
public class InventoryDB : MonoBehaviour
{
    public DB_Service dts = new DB_Service();
    /// <summary>The weapon row taken out to be equipped.</summary>
    public ContentOfInventory tempWeapon;
    /// <summary>The item chosen in the inventory to be equipped (a torch or a bucket).</summary>
    public ContentOfInventory tempItem;

    public GameObject itemSlotsPanel;
    public GameObject weaponSlotsPanel;

    void Start()
    {
        creatingSlots();
        creatingWeaponSlots();
    }

    public void addItem(ContentOfInventory item)
    {
        if (DB_Service.isWeapon(item.id))
        {
            dts.weapons.Add(item);
            return;
        }
        var row = dts.items.Find(r => r.id == item.id);
        if (row == null)
        {
            dts.items.Add(new ContentOfInventory { id = item.id, name = item.name, count = item.count, durability = item.durability });
        }
        else
        {
            row.count += item.count;
        }
    }

    public void removeItem(ContentOfInventory item)
    {
        var row = dts.items.Find(r => r.id == item.id);
        if (row == null)
        {
            return;
        }
        row.count -= item.count;
        if (row.count <= 0)
        {
            dts.items.Remove(row);
        }
    }

    public void removeWeapon(ContentOfInventory weapon)
    {
        dts.weapons.Remove(weapon);
    }

    public string getNameItem(int id)
    {
        return ((TypeItem)(id - 1)).ToString();
    }

    /// <summary>
    /// Takes the recipe's ingredients out, count times, and puts the crafted item in.
    /// </summary>
    public void craftItem(int id, int count)
    {
        for (int i = 0; i < count; i++)
        {
            foreach (var ingredient in dts.recipes[getNameItem(id)])
            {
                removeItem(ingredient);
            }
        }
        addItem(new ContentOfInventory { id = id, name = getNameItem(id), count = count });
        creatingSlots();
    }

    /// <summary>
    /// Takes the next one of the item out for placing and returns how many are left; negative when
    /// there was none.
    /// </summary>
    public int refreshItemIcon(int id)
    {
        int left = dts.countOf(id) - 1;
        if (left >= 0)
        {
            removeItem(new ContentOfInventory { id = id, count = 1 });
        }
        creatingSlots();
        return left;
    }

    public void creatingSlots()
    {
        drawSlots(itemSlotsPanel, dts.items);
    }

    public void creatingWeaponSlots()
    {
        drawSlots(weaponSlotsPanel, dts.weapons);
    }

    // One slot a row: its icon, with its count on a child.
    void drawSlots(GameObject panel, List<ContentOfInventory> rows)
    {
        for (int i = panel.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(panel.transform.GetChild(i).gameObject);
        }
        foreach (var row in rows)
        {
            var slot = new GameObject(row.name);
            slot.transform.SetParent(panel.transform);
            slot.AddComponent<Image>().sprite = Resources.Load<Sprite>("Icons/" + row.name);
            var count = new GameObject("Count");
            count.transform.SetParent(slot.transform);
            count.AddComponent<Text>().text = row.count.ToString();
        }
    }
}
