/*
 * Tests how the player's InventoryDB and equip system pass items between them: picking up a
 * dropped log, equipping and swapping weapons with their damage and durability, the torch burning
 * down, the bucket, and how inventory rows stack. Weapons are identified by the numeric ids that
 * these tests pass to equipWeapon and getWeaponWithId. Equipping is expected to take a weapon out
 * of the inventory, and unequipping or swapping to put it back with its durability.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : SceneTest
{
    [Fact]
    public void PickingUpTheLogPutsItIntoTheInventoryAndItsSlots()
    {
        Build("island");
        var log = GameObject.Find("Log");
        // Entering the log's trigger shows the pick-up panel and makes the log nearestDrop;
        // PickUpButton then takes it.
        Touch(log, "OnTriggerEnter", Player);
        Assert.True(Equip.pickUpPanel.activeSelf);
        Assert.Same(log, Equip.nearestDrop);
        Equip.PickUpButton();
        Assert.Equal(1, CountOf(TypeItem.Log));
        // The log's slot is expected to be the third child of ItemSlots.
        var slot = GameObject.Find("ItemSlots").transform.GetChild(2);
        Assert.Equal("Log", slot.gameObject.name);
        Assert.Equal("1", slot.GetComponentInChildren<Text>().text);
        Assert.True(log == null);
        Assert.False(Equip.pickUpPanel.activeSelf);
    }

    [Fact]
    public void WeaponsComeOutOfTheInventorySwapAndWearOut()
    {
        Build("island");
        // The third argument is durability; weapons carry it, and other items pass 0.
        Give(TypeItem.PickAxe, 1, 200);
        Give(TypeItem.Bow, 1, 150);
        // Id 1 is not given in this test, so the new scene's inventory is expected to hold it
        // already.
        Equip.equipWeapon(1);
        Assert.Null(Inventory.dts.getWeaponWithId(1));
        Assert.Same(Equip.weaponBox.transform, Equip.weaponEquiped.transform.parent);
        // The damages are read in the order tree, creep, rock.
        Assert.Equal((11, 11, 6), (Attack.treeDamage, Attack.creepDamage, Attack.rockDamage));

        Equip.desDurability(20);
        Equip.equipWeapon(15);
        // The 20 taken by desDurability stays with weapon 1 when the swap to 15 puts it back, and
        // the test expects 280.
        Assert.Equal(280, Inventory.dts.getWeaponWithId(1).durability);
        Assert.Null(Inventory.dts.getWeaponWithId(15));
        Assert.Equal(2, GameObject.Find("WeaponSlots").transform.childCount);
        Assert.Equal((6, 11, 11), (Attack.treeDamage, Attack.creepDamage, Attack.rockDamage));

        Equip.desDurability(50);
        // 200 minus 50 leaves 150 on the equipped weapon; taking the remaining 150 destroys it and
        // sets all three damages to 1.
        Assert.Equal(150, Equip.weaponEquiped.GetComponent<DB_Item>().durability);
        Equip.desDurability(150);
        Assert.True(Equip.weaponEquiped == null);
        Assert.Equal((1, 1, 1), (Attack.treeDamage, Attack.creepDamage, Attack.rockDamage));

        // Weapon 20 goes under torchBox rather than weaponBox and makes attacks ranged;
        // unequipping returns it with durability 150.
        Equip.equipWeapon(20);
        Assert.Same(Equip.torchBox.transform, Equip.weaponEquiped.transform.parent);
        Assert.True(Attack.isRanged);
        Equip.unEquipWeapon();
        Assert.False(Attack.isRanged);
        Assert.Equal(150, Inventory.dts.getWeaponWithId(20).durability);
        Assert.Equal((1, 1, 1), (Attack.treeDamage, Attack.creepDamage, Attack.rockDamage));
    }

    [Fact]
    public void TheTorchBurnsDownKeepsItsDurabilityAndBurnsOut()
    {
        Build("island");
        EquipSecondary(TypeItem.Torch);
        Assert.Equal(1, CountOf(TypeItem.Torch));
        var torch = Equip.secondaryItemEquiped.GetComponent<DB_Item>();
        Assert.Same(Equip.torchBox.transform, torch.transform.parent);
        // Three seconds of burning are expected to bring the torch down to 297.
        Run(3);
        Assert.Equal(297, torch.durability);

        // Unequipping puts the torch back into the inventory, which then counts 2.
        Equip.UnequipSecondatyItem();
        Assert.Equal(2, CountOf(TypeItem.Torch));
        Run(2);
        EquipSecondary(TypeItem.Torch);
        torch = Equip.secondaryItemEquiped.GetComponent<DB_Item>();
        // Kept; the stopped burning goes on where it was, so its next tick comes at once.
        Assert.Equal(296, torch.durability);
        EquipSecondary(TypeItem.Torch);
        // Equipping a torch while one is already held shows the warning and leaves the count at 1.
        Assert.True(Equip.warningWeaponEquipedDialogBoxPanel.activeSelf);
        Assert.Equal(1, CountOf(TypeItem.Torch));
        // Through a bucket and back, the torch keeps its own durability, not the bucket's 0.
        Give(TypeItem.Bucket, 1);
        EquipSecondary(TypeItem.Bucket);
        EquipSecondary(TypeItem.Torch);
        torch = Equip.secondaryItemEquiped.GetComponent<DB_Item>();
        Assert.Equal(295, torch.durability);

        // With 2 left, two seconds burn the torch out: the slot is emptied and the type goes back
        // to zero.
        torch.durability = 2;
        Run(2);
        Assert.True(Equip.secondaryItemEquiped == null);
        Assert.Equal(PlayerEquipSystemBark.SecondaryItems.zero, Equip.secondaryItemType);
        EquipSecondary(TypeItem.Torch);
        // A new torch is then expected to be near full durability, unlike the burnt-out one.
        Assert.True(Equip.secondaryItemEquiped.GetComponent<DB_Item>().durability >= 299);
    }

    [Fact]
    public void TheBucketComesOutOfTheInventoryAndTheBowTakesItOff()
    {
        Build("island");
        Give(TypeItem.Bucket, 1);
        Give(TypeItem.Bow, 1, 150);
        EquipSecondary(TypeItem.Bucket);
        // Equipping the bucket takes it out of the inventory, and equipping weapon 20 puts it
        // back.
        Assert.Equal(0, CountOf(TypeItem.Bucket));
        Assert.Equal(PlayerEquipSystemBark.SecondaryItems.Bucket, Equip.secondaryItemType);
        Equip.equipWeapon(20);
        Assert.Equal(1, CountOf(TypeItem.Bucket));
        Assert.Equal(PlayerEquipSystemBark.SecondaryItems.zero, Equip.secondaryItemType);
    }

    [Fact]
    public void RowsStackByIdWeaponsStayOneARowAndEmptyRowsGo()
    {
        Build("island");
        Give(TypeItem.Stone, 2);
        Give(TypeItem.Stone, 3);
        Give(TypeItem.Spear, 1, 100);
        Give(TypeItem.Spear, 1, 50);
        Assert.Equal(5, CountOf(TypeItem.Stone));
        // Id 11 is the row that Give made for Stone, so the two gives of Stone make one row of 5.
        Assert.Single(Inventory.dts.items, r => r.id == 11);
        // Weapons do not stack: the two spears stay as two rows with id 19.
        Assert.Equal(2, Inventory.dts.weapons.FindAll(w => w.id == 19).Count);
        // Removing the whole count is expected to remove the row.
        Inventory.removeItem(new ContentOfInventory { id = 11, count = 5 });
        Assert.DoesNotContain(Inventory.dts.items, r => r.id == 11);
        // After one spear row is removed, the row still found is the one with 50.
        Inventory.removeWeapon(Inventory.dts.getWeaponWithId(19));
        Assert.Equal(50, Inventory.dts.getWeaponWithId(19).durability);
        Assert.Equal("BadWater", Inventory.getNameItem(29));
    }
}
