/*
 * Tests item placing, house upgrades and the cooking pot in a new island scene, using the game's
 * own components through the helpers in SceneTest. Placing goes through PlaceItem: a copy of the
 * item becomes placingItem, turnOnSystemPlaceItem starts placing, a few frames let the copy move
 * to where the camera aims, and acceptPlaceItem or cancelPlaceItem ends it. Accepted items are
 * expected to end up in SaveAndLoad.objects. Upgrades and cooking are reached by sending trigger
 * messages from the player and calling the equip system's button handlers.
 */
using UnityEngine;
using Xunit;

public class BuildingTests : SceneTest
{
    /// <summary>
    /// Looked up on each use, because every test builds a new scene and the earlier objects are
    /// gone.
    /// </summary>
    static PlaceItem Placing => GameObject.Find("PlaceSystem").GetComponent<PlaceItem>();
    static SaveAndLoad Saving => GameObject.Find("SaveSystem").GetComponent<SaveAndLoad>();

    // As the inventory does: a copy of the chosen item to place, then the placing system on.
    static GameObject StartPlacing(TypeItem type, bool combinable = false)
    {
        // The path is "Items/" plus the enum name, so each TypeItem value needs a resource with
        // the same name.
        Placing.placingItem = Object.Instantiate(Resources.Load("Items/" + type) as GameObject);
        if (combinable)
        {
            // With true, the test below expects the count to show 0 and cancelling to return one
            // item, although none was given first.
            Placing.turnOnSystemPlaceItem(true);
        }
        else
        {
            Placing.turnOnSystemPlaceItem();
        }
        // Run(0.1f) is five frames of Step, so the placing system has moved the copy before its
        // position is read.
        Run(0.1f);
        return Placing.placingItem;
    }

    [Fact]
    public void PlacedItemsGoWhereTheCameraAimsUntilNoneIsLeft()
    {
        Build("island");
        // The expected positions below are checked with the generated Location object removed.
        Object.Destroy(GameObject.Find("Location"));
        Give(TypeItem.Carpet, 2);
        var first = StartPlacing(TypeItem.Carpet);
        Assert.False(Equip.buttonAttack.gameObject.activeSelf);
        Assert.Equal("Icons/Carpet", Placing.itemIcon.sprite.name);
        Assert.Equal("1", Placing.itemText.text);
        // Positions are compared as text with two decimals, so tiny float differences do not fail
        // the test.
        Assert.Equal("(10.00, 15.00, 14.50)", first.transform.position.ToString());
        Placing.acceptPlaceItem();
        Assert.Contains(first, Saving.objects);
        Assert.NotNull(first.GetComponent<BoxCollider>());
        Assert.Equal("0", Placing.itemText.text);
        // With one carpet left, accepting gives a fresh copy as the new placingItem; the last
        // accept leaves placingItem null.
        var second = Placing.placingItem;
        Run(0.1f);
        Assert.Equal("(10.00, 15.50, 14.00)", second.transform.position.ToString());
        Placing.acceptPlaceItem();
        Assert.Null(Placing.placingItem);
        Assert.True(Equip.buttonAttack.gameObject.activeSelf);
        Assert.Equal(0, CountOf(TypeItem.Carpet));
    }

    [Fact]
    public void CancellingReturnsTheItemToTheInventory()
    {
        Build("island");
        // No pot was given, yet the count shows 0 while placing, and cancelling is expected to put
        // one into the inventory and keep a CookingPot in the scene.
        var pot = StartPlacing(TypeItem.CookingPot, true);
        Assert.False(Equip.buttonAttack.gameObject.activeSelf);
        Assert.Equal("0", Placing.itemText.text);
        Assert.Equal(0, CountOf(TypeItem.CookingPot));
        Placing.cancelPlaceItem();
        Assert.Equal(1, CountOf(TypeItem.CookingPot));
        Assert.NotNull(GameObject.Find("CookingPot"));
        Assert.True(pot == null);
        Assert.True(Equip.buttonAttack.gameObject.activeSelf);
    }

    [Fact]
    public void EachKindGetsItsCollidersAndObstacles()
    {
        Build("island");
        // Each placed item also gets one frame, so that components added after placing exist
        // before the asserts read them.
        GameObject Place(TypeItem type)
        {
            Give(type, 1);
            var item = StartPlacing(type);
            Placing.acceptPlaceItem();
            Run(0.02f);
            return item;
        }
        var bed = Place(TypeItem.Bed);
        Assert.NotNull(bed.transform.GetChild(0).GetComponent<BoxCollider>());
        Assert.True(bed.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(new Vector3(1.3f, 1.3f, 1.3f).ToString(), bed.GetComponent<BoxCollider>().size.ToString());
        var house1 = Place(TypeItem.House1);
        Assert.NotNull(house1.transform.GetChild(0).GetComponent<NavMeshObstacle>());
        Assert.True(house1.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        Assert.True(Place(TypeItem.House2).GetComponentInChildren<MeshCollider>().enabled);
        var tent = Place(TypeItem.Tent);
        Assert.NotNull(tent.GetComponent<NavMeshObstacle>());
        Assert.True(tent.GetComponent<MeshCollider>().enabled);
        var block = Place(TypeItem.StoneBlock);
        Assert.NotNull(block.transform.GetChild(0).GetComponent<BoxCollider>());
        Assert.NotNull(block.transform.GetChild(0).GetComponent<NavMeshObstacle>());
        Assert.NotNull(block.GetComponent<TreesVisibility>());
        var pot = Place(TypeItem.CookingPot);
        Assert.NotNull(pot.GetComponent<BoxCollider>());
        Assert.Equal(6, pot.GetComponent<SphereCollider>().radius);
        Assert.True(pot.GetComponent<SphereCollider>().isTrigger);
        Assert.NotNull(pot.GetComponent<CookingSystem>());
        // Six items were placed above: the bed, two houses, the tent, the stone block and the pot.
        Assert.Equal(6, Saving.objects.Count);
    }

    [Fact]
    public void HousesUpgradeWhenTheIngredientsAreThere()
    {
        Build("island");
        var house = GameObject.Find("House1");
        // Touch sends OnTriggerEnter with the player's collider, as if the player walked into the
        // house's trigger.
        Touch(house, "OnTriggerEnter", Player);
        Assert.True(Equip.upgradeButton.activeSelf);
        Assert.True(MySingletonClass.Instance.isPlayerInside);
        Equip.UpgradeButton();
        Assert.True(Equip.upgradeDialog.activeSelf);
        Assert.Equal("Для улушчения: Камень 5, Дерево 5", Equip.upgradeText.text);
        // With no stone or logs, the dialog is expected to close and leave the house standing,
        // with no House2 added.
        Equip.UpgradeDialog();
        Assert.False(Equip.upgradeDialog.activeSelf);
        Assert.False(house == null);
        Assert.Equal(0, CountOf(TypeItem.House2));

        // A second house, placed by hand, gives the loop a House2 to upgrade to House3; one frame
        // lets its scripts start.
        var house2 = Object.Instantiate(Resources.Load("Items/House2") as GameObject, new Vector3(-20, 15, -20), Quaternion.identity);
        Run(0.02f);
        // This extra stone marks the count. Each pass adds 5 stone and 5 logs, and the upgrade
        // takes 5 of each, so 1 + 5 - 5 leaves 1 stone and 0 logs.
        Give(TypeItem.Stone, 1);
        foreach (var (old, upgrade) in new[] { (house, TypeItem.House2), (house2, TypeItem.House3) })
        {
            Give(TypeItem.Stone, 5);
            Give(TypeItem.Log, 5);
            Touch(old, "OnTriggerEnter", Player);
            Equip.UpgradeDialog();
            // The old house is expected to be destroyed and its upgrade counted once in the
            // inventory.
            Assert.True(old == null);
            Assert.Equal(1, CountOf(upgrade));
            Assert.Equal((1, 0), (CountOf(TypeItem.Stone), CountOf(TypeItem.Log)));
        }
    }

    [Fact]
    public void APlacedPotHeatsUpAndCooksForThePlayerInside()
    {
        Build("island");
        var pot = StartPlacing(TypeItem.CookingPot);
        Placing.acceptPlaceItem();
        var cooking = pot.GetComponent<CookingSystem>();
        // 5.1 seconds is 255 frames; the pot is expected to warm by one degree a second, reaching
        // 5.
        Run(5.1f);
        Assert.Equal(5, cooking.temperature);
        cooking.temperature = 99;
        // Starting at 99, three more seconds are expected to stop at maxTemperature and go no
        // higher.
        Run(3);
        Assert.Equal(CookingSystem.maxTemperature, cooking.temperature);

        Touch(pot, "OnTriggerEnter", Player);
        Assert.Same(pot, Equip.cookingPot);
        Assert.True(Equip.cookingButton.activeSelf);
        cooking.temperature = 10;
        // At 10 degrees, CheckPotTemperature(50) fails, shows the warning and sets the slider to
        // 0.1.
        Assert.False(Equip.CheckPotTemperature(50));
        Assert.True(Equip.warningPotTemperature.activeSelf);
        Assert.Equal(0.1f, Equip.potTemperature.value, 3);
        cooking.temperature = 50;
        Assert.True(Equip.CheckPotTemperature(50));
        // A drop of 60 from 50 is expected to leave the temperature as it is, while a drop of 20
        // brings it to 30.
        Equip.disTemperature(60);
        Assert.Equal(50, cooking.temperature);
        Equip.disTemperature(20);
        Assert.Equal(30, cooking.temperature);
        // Leaving the trigger hides the cooking button again.
        Touch(pot, "OnTriggerExit", Player);
        Assert.False(Equip.cookingButton.activeSelf);
    }
}
