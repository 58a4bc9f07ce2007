// Builds the game's scenes the way Unity's editor holds them: the objects, their components and
// inspector values, and the prefabs (Resources "Items/" and the generation's). The example and the
// tests build their scenes here.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static class Scenes
{
    /// <summary>
    /// Starts a fresh scene through Engine.NewScene, then builds the menu for "menu" and the island
    /// for any other name, so "island" and a misspelt name both give the island.
    /// </summary>
    public static void Build(string scene)
    {
        Engine.NewScene();
        if (scene == "menu")
        {
            Menu();
        }
        else
        {
            Island();
        }
    }

    /// <summary>
    /// Parents the new object under parent, or leaves it at the root when parent is null; with
    /// active false it starts inactive, which Generation and the hidden UI panels use.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the added component rather than its object, so callers reach the object through
    /// .gameObject, as the quit button, title and play button do.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Sets the world position, not the local one, even for children: the head at (10, 16.8, 10)
    /// sits 0.8 above the player at (10, 16, 10). Returns the same object so calls can chain.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The menu has no player: a camera 20 up and 10 back, turned round about y, whose CameraScroll
    /// reads the speed slider, plus a quit button, and a title and play button that each hold a
    /// Russian and an English variant.
    /// </summary>
    static void Menu()
    {
        var speedSlider = Make<Slider>("SpeedSlider");
        var camera = At(Make("Main Camera"), 0, 20, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(0, 180, 0);
        camera.AddComponent<CameraScroll>().speedSlider = speedSlider;
        Make<Button>("QuitButton").gameObject.AddComponent<QuitBark>();
        var title = Make<Text>("Title").gameObject.AddComponent<ResourceLanguageBark>();
        title.rusText = "Остров";
        title.engText = "Island";
        var play = Make<Image>("PlayButton").gameObject.AddComponent<ResourceLanguageBark>();
        play.rusSprite = new Sprite { name = "PlayRus" };
        play.engSprite = new Sprite { name = "PlayEng" };
    }

    // A prefab: out of the scene, loaded by its path.
    static GameObject Prefab(string path, GameObject go)
    {
        // Returns the object it was given, so the calls below can add components to the prefab in
        // the same expression.
        Engine.Register(path, go);
        return go;
    }

    /// <summary>
    /// The object's name and nameRes are both the type's name, and its id is the type's value plus
    /// one, the same rule DB_Service uses for ids.
    /// </summary>
    static DB_Item Item(TypeItem type, int durability = 0, int damageScores = 0, DB_Service.TypeOfDamage damage = DB_Service.TypeOfDamage.wood)
    {
        var item = Make<DB_Item>(type.ToString());
        item.id = (int)type + 1;
        item.nameRes = type.ToString();
        item.durability = durability;
        item.damageScores = damageScores;
        item._typeOfDamage = damage;
        return item;
    }

    /// <summary>
    /// Every weapon prefab gets durability 300, the number the player's axe row and
    /// equip.tempDurability also start with, and is kept under "Items/" plus its type name.
    /// </summary>
    static void Weapon(TypeItem type, int damageScores, DB_Service.TypeOfDamage damage)
    {
        Prefab("Items/" + type, Item(type, 300, damageScores, damage).gameObject).AddComponent<RotateItem>();
    }

    // A placeable prefab: its model (a child, or itself) has a renderer.
    static GameObject Placeable(TypeItem type, bool childModel)
    {
        var go = Item(type).gameObject;
        // The TypeHolder name equals the type name and nameRes, the name SaveAndLoad stores and
        // reloads under "Items/".
        go.AddComponent<TypeHolder>().nameObject = type.ToString();
        (childModel ? Make("Model", go) : go).AddComponent<Renderer>();
        return Prefab("Items/" + type, go);
    }

    static GameObject House(TypeItem type)
    {
        // The house's model is its child 0, which the House1 and House2 colliders below go on;
        // House3 is the only level not upgradable, and the trigger of radius 4 sits on the house
        // root.
        var house = Placeable(type, true);
        house.AddComponent<HouseUpgrage>().Upgradable = type != TypeItem.House3;
        var trigger = house.AddComponent<SphereCollider>();
        trigger.radius = 4;
        trigger.isTrigger = true;
        return house;
    }

    static GameObject Ground(string name, string tag, float top, float width)
    {
        // The box is 20 high and centred 10 below top, so its upper face lies at top: the hill
        // (top 15, width 60) spans y -5 to 15 and x and z -30 to 30.
        var ground = At(Make(name), 0, top - 10, 0);
        ground.tag = tag;
        ground.AddComponent<BoxCollider>().size = new Vector3(width, 20, width);
        return ground;
    }

    static void Island()
    {
        // Prefabs come first, then the ground, generation, player and UI, and the save components
        // last.
        Weapon(TypeItem.Axe, 10, DB_Service.TypeOfDamage.wood);
        Weapon(TypeItem.PickAxe, 10, DB_Service.TypeOfDamage.rock);
        Weapon(TypeItem.Spear, 10, DB_Service.TypeOfDamage.creep);
        Weapon(TypeItem.Bow, 6, DB_Service.TypeOfDamage.creep);
        Prefab("Items/Torch", Item(TypeItem.Torch, 300).gameObject);
        Prefab("Items/Bucket", Item(TypeItem.Bucket).gameObject);
        Placeable(TypeItem.Bed, true);
        // The tent has no child model, so its collider goes on the prefab itself; like the house
        // colliders below, it starts disabled.
        Placeable(TypeItem.Tent, false).AddComponent<MeshCollider>().enabled = false;
        Placeable(TypeItem.StoneBlock, true);
        Placeable(TypeItem.CookingPot, false);
        Placeable(TypeItem.Carpet, false);
        var house1 = House(TypeItem.House1);
        house1.transform.GetChild(0).gameObject.AddComponent<BoxCollider>().enabled = false;
        House(TypeItem.House2).transform.GetChild(0).gameObject.AddComponent<MeshCollider>().enabled = false;
        House(TypeItem.House3);
        // The feather is kept under "Prefabs/", not "Items/", and is the prefab the feather pool
        // below copies.
        var feather = Prefab("Prefabs/Feather", Item(TypeItem.Feather).gameObject);
        feather.AddComponent<RotateItem>();

        var tree = Make("Tree");
        var trunk = Make("Trunk", tree);
        trunk.AddComponent<NavMeshObstacle>();
        trunk.AddComponent<Renderer>();
        // The trunk child carries the obstacle and renderer, while TreesVisibility sits on the
        // tree root above it.
        Prefab("Prefabs/Tree", tree).AddComponent<TreesVisibility>();
        var stone = Prefab("Prefabs/Stone", Make("Stone"));
        var bigRock = Prefab("Prefabs/BigRock", Make("BigRock"));
        bigRock.transform.localScale = new Vector3(4, 4, 4);
        var lion = Make("Lion");
        lion.tag = "Creeps";
        lion.AddComponent<BoxCollider>();
        lion.AddComponent<AnimatorCreeps>().enabled = false;
        lion.AddComponent<Animator>().enabled = false;
        lion.AddComponent<NavMeshAgent>().enabled = false;
        // The two models become the lion's children 0 and 1; both their renderers start disabled,
        // as do the lion's animation and navigation components.
        lion.AddComponent<LionOrLioness>().lion = new[] { Make("LionModel", lion), Make("LionessModel", lion) };
        foreach (var model in lion.GetComponent<LionOrLioness>().lion)
        {
            model.AddComponent<SkinnedMeshRenderer>().enabled = false;
        }
        Prefab("Prefabs/Lion", lion);
        var seaPlant = Prefab("Prefabs/SeaPlant", Make("SeaPlant"));

        // The island: a hill (top y 15) on a plain (5), a shore (1), the sea bed (-3) under it all,
        // and the water's surface over the east side.
        Ground("Hill", "Terrain", 15, 60);
        Ground("Plain", "Terrain", 5, 140);
        Ground("Shore", "Terrain", 1, 180);
        Ground("SeaBed", "UnderWater", -3, 400);
        var waterSurface = At(Make("WaterSurface"), 115, 0.5f, 0);
        waterSurface.tag = "Water";
        waterSurface.AddComponent<BoxCollider>().size = new Vector3(70, 0.2f, 400);

        var generation = Make("Generation", null, false).AddComponent<Generation>();
        generation.trees = new[] { tree };
        // Stone stands five times in this array against one big rock.
        generation.rocks = new[] { stone, stone, stone, stone, stone, bigRock };
        generation.creeps = new[] { lion };
        generation.underwater = new[] { seaPlant };
        generation.range = 100;
        generation.maxNum = 200;
        // Activated only after its fields are set, so nothing it runs on activation sees them
        // empty.
        generation.gameObject.SetActive(true);

        // The player, its camera and its UI.
        var player = At(Make("Player"), 10, 16, 10);
        player.tag = "Player";
        player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 2, 0.6f);
        var inventory = player.AddComponent<InventoryDB>();
        // addItem sorts each row by DB_Service.isWeapon into the weapon or item list, stacking
        // items by id; these rows are in place before InventoryDB's Start draws a slot for each.
        inventory.addItem(new ContentOfInventory { id = 1, name = "Axe", count = 1, durability = 300 });
        inventory.addItem(new ContentOfInventory { id = 4, name = "Torch", count = 2 });
        inventory.addItem(new ContentOfInventory { id = 27, name = "CookingPot", count = 1 });
        player.AddComponent<PlayerStats>();
        player.AddComponent<PlayerAttack>();
        var head = At(Make("Head", player), 10, 16.8f, 10);
        head.tag = "head";
        head.AddComponent<SphereCollider>().radius = 0.3f;
        // The camera sits 1.6 above the player's centre, pitched 30 degrees about x.
        var camera = At(Make("Main Camera", player), 10, 17.6f, 10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(30, 0, 0);
        // The collider is fetched, not added, so this relies on TriggerScript bringing its own
        // SphereCollider; radius 50 is the reach of that trigger.
        var creepTrigger = Make("CreepTrigger", player).AddComponent<TriggerScript>().GetComponent<SphereCollider>();
        creepTrigger.radius = 50;
        creepTrigger.isTrigger = true;

        var canvas = Make("Canvas");
        // Both panels must be set before InventoryDB's Start, since drawing slots clears and
        // refills these objects' children.
        inventory.itemSlotsPanel = Make("ItemSlots", canvas);
        inventory.weaponSlotsPanel = Make("WeaponSlots", canvas);
        var equip = player.AddComponent<PlayerEquipSystemBark>();
        equip.SleepIcon = Make("SleepIcon", canvas);
        // Objects made inactive here start hidden until shown, such as the cooking button, which
        // CookingSystem turns on while the player is inside a pot's trigger.
        equip.pickUpPanel = Make("PickUpPanel", canvas, false);
        equip.pickUpIcon = Make<Image>("PickUpIcon", equip.pickUpPanel);
        equip.cookingButton = Make("CookingButton", canvas, false);
        equip.upgradeButton = Make("UpgradeButton", canvas, false);
        equip.upgradeDialog = Make("UpgradeDialog", canvas, false);
        equip.upgradeText = Make<Text>("UpgradeText", equip.upgradeDialog);
        equip.warningPotTemperature = Make("WarningPotTemperature", canvas, false);
        equip.potTemperature = Make<Slider>("PotTemperature", canvas);
        equip.weaponDurability = Make<Image>("WeaponDurability", canvas);
        equip.torchDurability = Make<Image>("TorchDurability", canvas);
        equip.waterGather = Make<Image>("WaterGather", canvas);
        equip.warningWeaponEquipedDialogBoxPanel = Make("WarningEquiped", canvas, false);
        equip.buttonAttack = Make<Button>("AttackButton", canvas);
        equip.weaponSlotButton = Make<Button>("WeaponSlot", canvas);
        equip.torchSlotButton = Make<Button>("TorchSlot", canvas);
        // The icon is the attack button's child 1 and each slot button's child 2.
        foreach (var button in new[] { equip.buttonAttack, equip.weaponSlotButton, equip.torchSlotButton })
        {
            // Built in this order on each button, so the attack button gets Background, Icon, Icon
            // and each slot button Background, Frame, Icon.
            Make<Image>("Background", button.gameObject);
            Make<Image>(button == equip.buttonAttack ? "Icon" : "Frame", button.gameObject);
            Make<Image>("Icon", button.gameObject);
        }
        // Both boxes sit 0.5 below the player's centre and 0.5 ahead in z, the weapon's 0.4
        // towards +x and the torch's 0.4 towards -x.
        equip.weaponBox = At(Make("WeaponBox", player), 10.4f, 16.5f, 10.5f);
        equip.torchBox = At(Make("TorchBox", player), 9.6f, 16.5f, 10.5f);
        equip.playerAttackScript = player.GetComponent<PlayerAttack>();
        equip.tempDurability = 300;

        var sun = Make<SunController>("Sun");
        // The game manager keeps the player and the sun for other scripts to reach.
        var singleton = Make<MySingletonClass>("GameManager");
        singleton.referencePlayer = player;
        singleton.refSuncontroller = sun;

        // The trigger stays at the origin, so its 400 by 5 by 400 box spans y -2.5 to 2.5 around
        // the water surface at 0.5; Position gets the water, player and head transforms with a
        // hidden breath slider and underwater image.
        var water = Make("WaterTrigger");
        water.AddComponent<Water>();
        var waterTrigger = water.AddComponent<BoxCollider>();
        waterTrigger.size = new Vector3(400, 5, 400);
        waterTrigger.isTrigger = true;
        var position = water.AddComponent<Position>();
        position.thisTran = water.transform;
        position.playerTran = player.transform;
        position.headTran = head.transform;
        position.slider = Make<Slider>("BreathSlider", canvas, false);
        position.underwaterImage = Make("UnderwaterImage", canvas, false);

        Make<PauseScriptBark>("PauseController").pauseMenuPanel = Make("PauseMenu", canvas);

        // Placing items, with the attack button locked meanwhile.
        var saveSystem = Make("SaveSystem");
        var place = Make<PlaceItem>("PlaceSystem");
        place.gameObject.AddComponent<LockUnlockPanelBark>().attackButton = equip.buttonAttack.gameObject;
        place.ganerationCore = saveSystem.AddComponent<SaveAndLoad>();
        place.itemIcon = Make<Image>("PlaceIcon", canvas);
        place.itemText = Make<Text>("PlaceCount", canvas);

        // A copy of the House1 prefab stands on the hill top at y 15; setting the name drops the
        // "(Clone)" suffix Instantiate adds.
        Object.Instantiate(house1, new Vector3(20, 15, 20), Quaternion.identity).name = "House1";
        // The log is a plain item, not a prefab; its pickup trigger of radius 1.5 lies about 2.8
        // from the player's start in x and z, out of reach, so the example sends OnTriggerEnter to
        // it itself.
        var log = At(Item(TypeItem.Log).gameObject, 12, 15.5f, 12);
        log.AddComponent<LogScript>().isPickupAble = true;
        log.AddComponent<RotateItem>();
        var logTrigger = log.AddComponent<SphereCollider>();
        logTrigger.radius = 1.5f;
        logTrigger.isTrigger = true;

        var ambient = Make<AudioSource>("Ambient");
        // The ambient clip lasts 60 seconds and the birds' 3, and an AudioSource counts as playing
        // for its clip's length after Play.
        ambient.clip = new AudioClip { name = "Ambient", length = 60 };
        ambient.gameObject.AddComponent<PlaySoundWithDelay>();
        var birds = Make<AudioSource>("Birds");
        birds.clip = new AudioClip { name = "Birds", length = 3 };
        birds.gameObject.AddComponent<PlaySoundWithDelay>().delay = 2;
        Make<PlayCaveSound>("CaveEntrance").soundSystem = ambient.gameObject;

        var spawner = Make<PoolSpawner>("FeatherSpawner");
        // Ten feathers are copied up front and the pool adds more once all are out; the example
        // counts them, and how many are active, under Instances.
        spawner.pool = new Pool { prefab = feather, size = 10, allowGrowth = true };
        spawner.delay = 2;

        // Last, as its Awake continues a saved game into the scene above.
        var saveController = saveSystem.AddComponent<SaveController>();
        // The save UI starts hidden.
        saveController.saveUI = Make("SaveUI", canvas, false);
        saveController.saveUI.AddComponent<SimpleDeactivate>();
        // SavePlayerPosition's Awake moves the player to a saved PosX, PosY and PosZ when one
        // exists.
        saveSystem.AddComponent<SavePlayerPosition>();
    }
}
