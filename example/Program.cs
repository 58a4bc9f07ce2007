// The start: builds the scene that it is asked for, "menu" or "island", runs its frames at a fixed
// step for the seconds asked, and prints what came of it. A new island game is played a little:
// the player picks up the log, equips the axe and a torch, and walks a few steps.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

string scene = args.Length > 0 ? args[0] : "island";
float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10;
const float step = 0.02f;
bool continued = PlayerPrefs.HasKey("PosX");
Scenes.Build(scene);
int frames = 0;
while (frames * step < seconds && Engine.Frame(step))
{
    frames++;
    if (scene != "menu" && frames == 1 && !continued)
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        var equip = player.GetComponent<PlayerEquipSystemBark>();
        GameObject.Find("Log").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        equip.PickUpButton();
        equip.equipWeapon(1);
        player.GetComponent<InventoryDB>().tempItem = new ContentOfInventory { id = 4, name = "Torch", count = 1 };
        equip.equipSecondaryItem(PlayerEquipSystemBark.SecondaryItems.Torch);
        player.transform.position = new Vector3(14, 16, 6);
    }
}
Console.WriteLine($"{scene}: {frames} frames, {Time.time:F1} s");
if (scene == "menu")
{
    var camera = Camera.main.GetComponent<CameraScroll>();
    Console.WriteLine($"menu camera at {camera.transform.position}, moving {camera.moveSpeed} a second");
    return;
}
var location = GameObject.Find("Location").transform;
Console.WriteLine(continued ? "continued the saved game" : "new game");
Console.WriteLine("generation placed " + string.Join(", ", Enumerable.Range(0, location.childCount)
    .Select(i => location.GetChild(i)).Select(t => t.childCount + " " + t.gameObject.name)));
var feathers = GameObject.Find("Instances").transform.GetChild(0);
Console.WriteLine($"pool {feathers.gameObject.name}: {feathers.childCount} copies, "
    + Enumerable.Range(0, feathers.childCount).Count(i => feathers.GetChild(i).gameObject.activeSelf) + " out");
var stats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
var bark = stats.GetComponent<PlayerEquipSystemBark>();
Console.WriteLine($"player at {stats.transform.position}: health {stats.health}, warmth {stats.curWarmLevel}, food {stats.curEat}");
Console.WriteLine("equipped: " + (bark.weaponEquiped ? bark.weaponEquiped.GetComponent<DB_Item>().nameRes : "no weapon")
    + ", " + bark.secondaryItemType + (bark.secondaryItemEquiped ? " " + bark.secondaryItemEquiped.GetComponent<DB_Item>().durability : ""));
var dts = stats.GetComponent<InventoryDB>().dts;
Console.WriteLine("inventory: " + string.Join(", ", dts.items.Concat(dts.weapons).Select(r => r.name + " " + r.count)));
Console.WriteLine("saved: " + (PlayerPrefs.HasKey("PosX") ? "yes" : "no"));
