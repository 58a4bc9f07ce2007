/*
 * Tests SaveController and SaveAndLoad: saving the player's position, the equipped weapon, the
 * secondary item and placed objects through PlayerPrefs, loading them into a rebuilt scene, and
 * the timed autosave. A save is requested with SaveNOW and done on the next frame. These tests
 * call Scenes.Build directly instead of Build, so PlayerPrefs are kept and the new scene loads
 * them. One Frame after building is needed before the equipped items come back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    static SaveController Controller => GameObject.Find("SaveSystem").GetComponent<SaveController>();
    static SaveAndLoad Saving => GameObject.Find("SaveSystem").GetComponent<SaveAndLoad>();

    [Fact]
    public void ASavedGameContinuesWhereItWasLeft()
    {
        Build("island");
        Give(TypeItem.PickAxe, 1, 200);
        Equip.equipWeapon(15);
        EquipSecondary(TypeItem.Torch);
        var placing = GameObject.Find("PlaceSystem").GetComponent<PlaceItem>();
        Give(TypeItem.Carpet, 2);
        placing.placingItem = Object.Instantiate(Resources.Load("Items/Carpet") as GameObject);
        placing.turnOnSystemPlaceItem();
        Run(0.1f);
        var carpet = placing.placingItem;
        placing.acceptPlaceItem();
        Run(0.1f);
        placing.acceptPlaceItem();
        // Destroying the second placed carpet leaves only the first to be saved, so the loaded
        // scene expects a single object.
        Object.Destroy(Saving.objects[1]);
        Player.transform.position = new Vector3(5, 16, -5);
        Controller.SaveNOW = true;
        Run(0.02f);
        Assert.True(Controller.saveUI.activeSelf);

        Scenes.Build("island");
        Assert.Equal("(5.00, 16.00, -5.00)", Player.transform.position.ToString());
        Assert.Equal(1, CountOf(TypeItem.Torch));
        // Weapon 15 was equipped when the game was saved, so it is not in the loaded inventory.
        Assert.Null(Inventory.dts.getWeaponWithId(15));
        var placed = Assert.Single(Saving.objects);
        Assert.Equal("Carpet", placed.GetComponent<DB_Item>().nameRes);
        Assert.Equal(carpet.transform.position.ToString(), placed.transform.position.ToString());
        // The equipped weapon and secondary item are checked only after this frame, not straight
        // after building.
        Engine.Frame(Step);
        Assert.Equal("PickAxe", Equip.weaponEquiped.GetComponent<DB_Item>().nameRes);
        Assert.Equal(200, Equip.weaponEquiped.GetComponent<DB_Item>().durability);
        Assert.Equal(PlayerEquipSystemBark.SecondaryItems.Torch, Equip.secondaryItemType);

        // Equipping from the inventory takes the item out again, as in a new game.
        Equip.equipWeapon(1);
        Assert.Null(Inventory.dts.getWeaponWithId(1));
        // Equipping weapon 1 puts the loaded pickaxe back into the inventory with its 200.
        Assert.Equal(200, Inventory.dts.getWeaponWithId(15).durability);
        Equip.UnequipSecondatyItem();
        EquipSecondary(TypeItem.Torch);
        Assert.Equal(1, CountOf(TypeItem.Torch));

        // An emptied weapon slot and a bucket are saved as they are.
        Equip.unEquipWeapon();
        Give(TypeItem.Bucket, 1);
        EquipSecondary(TypeItem.Bucket);
        Controller.SaveNOW = true;
        Run(0.02f);
        Scenes.Build("island");
        Engine.Frame(Step);
        Assert.True(Equip.weaponEquiped == null);
        Assert.Equal(PlayerEquipSystemBark.SecondaryItems.Bucket, Equip.secondaryItemType);
        // The bucket replaced the torch, so both torches are back in the inventory.
        Assert.Equal(2, CountOf(TypeItem.Torch));
        EquipSecondary(TypeItem.Torch);
        Assert.Equal(1, CountOf(TypeItem.Torch));
    }

    [Fact]
    public void AutosaveComesAfterSaveRateAndWithoutASaveANewGameStarts()
    {
        // Only EquipedWeapon is set, with no other save data; loading is expected to delete it and
        // start without a weapon.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("EquipedWeapon", 1);
        Scenes.Build("island");
        Engine.Frame(Step);
        Assert.False(PlayerPrefs.HasKey("EquipedWeapon"));
        Assert.True(Equip.weaponEquiped == null);
        // 119 seconds after the first frame nothing is saved; two seconds later PosX exists, so
        // the autosave comes between 119 and 121 seconds.
        Run(119);
        Assert.False(PlayerPrefs.HasKey("PosX"));
        Run(2);
        Assert.True(PlayerPrefs.HasKey("PosX"));
        Assert.True(Controller.saveUI.activeSelf);
        // With saveUI null, the save logs an error and is still expected to clear SaveNOW.
        Controller.saveUI = null;
        Controller.SaveNOW = true;
        Assert.Contains("SaveUI НЕ НАЙДЕН", Logged(() => Run(0.02f)));
        Assert.False(Controller.SaveNOW);
    }
}
