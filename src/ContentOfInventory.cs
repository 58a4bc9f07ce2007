/// <summary>
/// One inventory row: an item and how many, or one weapon with its durability.
/// </summary>
[System.Serializable]
public class ContentOfInventory
{
    public int id;
    public string name;
    public int count;
    public int durability;
}
