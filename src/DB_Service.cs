using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The inventory's data (InventoryDB.dts): item rows stacked by id, weapon rows one each with their
/// durability, and the recipes. Ids are TypeItem + 1.
/// </summary>
[System.Serializable]
public class DB_Service
{
    /// <summary>An item lies outside until it is equipped inside.</summary>
    public enum TypeObjectInventory { outside, inside }
    public enum TypeOfDamage { wood, rock, creep }

    public List<ContentOfInventory> items = new List<ContentOfInventory>();
    public List<ContentOfInventory> weapons = new List<ContentOfInventory>();

    public Dictionary<string, ContentOfInventory[]> recipes = new Dictionary<string, ContentOfInventory[]>
    {
        { TypeItem.House2.ToString(), new[] { Ingredient(TypeItem.Stone, 5), Ingredient(TypeItem.Log, 5) } },
        { TypeItem.House3.ToString(), new[] { Ingredient(TypeItem.Stone, 5), Ingredient(TypeItem.Log, 5) } }
    };

    static ContentOfInventory Ingredient(TypeItem type, int count)
    {
        return new ContentOfInventory { id = (int)type + 1, name = type.ToString(), count = count };
    }

    public static bool isWeapon(int id)
    {
        var type = (TypeItem)(id - 1);
        return type == TypeItem.Axe || type == TypeItem.PickAxe || type == TypeItem.Spear || type == TypeItem.Bow;
    }

    public int countOf(int id)
    {
        var row = items.Find(r => r.id == id);
        return row == null ? 0 : row.count;
    }

    public ContentOfInventory getWeaponWithId(int id)
    {
        return weapons.Find(w => w.id == id);
    }

    public bool checkTheIngredients(string name)
    {
        return recipes.ContainsKey(name) && recipes[name].All(i => countOf(i.id) >= i.count);
    }
}
