using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the placed objects and the player's inventory in PlayerPrefs, and brings them back when the
/// island starts again, before the player's Start re-equips what was saved.
/// </summary>
public class SaveAndLoad : MonoBehaviour
{
    /// <summary>The placed objects, each an item under Resources "Items/" by its DB_Item.nameRes.</summary>
    public List<GameObject> objects = new List<GameObject>();

    void Awake()
    {
        if (!PlayerPrefs.HasKey("PlacedObjects"))
        {
            return;
        }
        foreach (var line in PlayerPrefs.GetString("PlacedObjects").Split('|').Where(l => l != ""))
        {
            var fields = line.Split(';');
            objects.Add(Instantiate(Resources.Load("Items/" + fields[0]) as GameObject,
                new Vector3(Number(fields[1]), Number(fields[2]), Number(fields[3])),
                Quaternion.Euler(Number(fields[4]), Number(fields[5]), Number(fields[6]))));
        }
        var inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<InventoryDB>();
        inventory.dts.items = Rows("Inventory");
        inventory.dts.weapons = Rows("InventoryWeapons");
        inventory.tempWeapon = Rows("TempWeapon").FirstOrDefault();
    }

    public void Savefunc()
    {
        // An object destroyed since it was placed, such as an upgraded house, is left out.
        objects.RemoveAll(o => o == null);
        PlayerPrefs.SetString("PlacedObjects", string.Join("|", objects.Select(o =>
            string.Join(";", o.GetComponent<DB_Item>().nameRes, Text(o.transform.position.x), Text(o.transform.position.y),
                Text(o.transform.position.z), Text(o.transform.eulerAngles.x), Text(o.transform.eulerAngles.y), Text(o.transform.eulerAngles.z)))));
        var inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<InventoryDB>();
        SaveRows("Inventory", inventory.dts.items);
        SaveRows("InventoryWeapons", inventory.dts.weapons);
        SaveRows("TempWeapon", new[] { inventory.tempWeapon }.Where(w => w != null));
    }

    static void SaveRows(string key, IEnumerable<ContentOfInventory> rows)
    {
        PlayerPrefs.SetString(key, string.Join("|", rows.Select(r => string.Join(";", r.id, r.name, r.count, r.durability))));
    }

    static List<ContentOfInventory> Rows(string key)
    {
        return PlayerPrefs.GetString(key).Split('|').Where(l => l != "").Select(l => l.Split(';')).Select(fields => new ContentOfInventory
        {
            id = int.Parse(fields[0]), name = fields[1], count = int.Parse(fields[2]), durability = int.Parse(fields[3])
        }).ToList();
    }

    static string Text(float value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
