/*
 * Manages what the player holds (a weapon and one secondary item, a torch or a bucket), along with
 * the pickup, upgrade, cooking-pot temperature and sleep UI actions. Equipping spawns a prefab
 * from Resources under a hand anchor and marks it as inside the inventory. It then adds the item's
 * damage to PlayerAttack through changeDamage and lights the slot, attack-button and durability
 * images; unequipping reverses each step and hands an entry back to InventoryDB. Start restores
 * saved equipment from PlayerPrefs, and saveEquipedObjects writes it back. Two coroutines drive
 * durability over time: one burns the torch down each second, the other fills the bucket and then
 * yields dirty water.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs an InventoryDB on the same GameObject, fetched in Awake. PlayerAttack is read from the
/// same object when the field is left unassigned.
/// </summary>
public class PlayerEquipSystemBark : MonoBehaviour
{
    public GameObject SleepIcon;

    public GameObject pickUpPanel;
    public Image pickUpIcon;
    public GameObject nearestDrop;

    public GameObject cookingButton;
    public GameObject cookingPot;

    public GameObject upgradeButton;
    public GameObject upgradeItem;
    public Text upgradeText;
    public GameObject upgradeDialog;

    public GameObject warningPotTemperature;
    public Slider potTemperature;
    //Durability
    public Image weaponDurability;
    /// <summary>
    /// Each durability bar shows durability divided by 300, so an item at 150 fills half the bar.
    /// </summary>
    public Image torchDurability;
    /// <summary>
    /// Bucket progress bar, set to ticks / 35 while gathering and back to 0 when gathering ends or
    /// fails.
    /// </summary>
    public Image waterGather;

    public GameObject warningWeaponEquipedDialogBoxPanel;


    public Button buttonAttack;
    private Image buttonAttackImage;

    public Button weaponSlotButton;
    private Image weaponSlotImage;
    public Button torchSlotButton;
    private Image torchSlotImage;

    public GameObject weaponBox;
    public GameObject torchBox;

    public PlayerAttack playerAttackScript;

    /// <summary>ссылка на экипированное оружие</summary>
    [Tooltip("ссылка на экипированное оружие")]
    public GameObject weaponEquiped;
    private InventoryDB referenceDB;

    /// <summary>ссылка на экипированный вспомогательный предмет</summary>
    [Tooltip("ссылка на экипированный вспомогательный предмет")]
    public GameObject secondaryItemEquiped;

    /// <summary>
    /// Durability handed to the next torch that is equipped. It keeps a removed torch's remaining
    /// value and goes back to 300 when a secondary item is destroyed.
    /// </summary>
    public int tempDurability;

    /// <summary>
    /// Id from the last equipWeapon call, written to PlayerPrefs by saveEquipedObjects while a
    /// weapon object exists.
    /// </summary>
    private int equipedWeaponId;



    /// <summary>
    /// equipWeapon sets this and unEquipWeapon and destroyWeapon clear it. While it is true, a new
    /// equip first unequips the current weapon.
    /// </summary>
    public bool isWeaponEquiped = false;
    //for checking load status from save
    private bool isLoadFromSaveWeapon = false;
    /// <summary>
    /// Start sets each flag just before restoring an item, and the first equip call that sees the
    /// flag clears it. Only that restoring call skips taking the item out of the inventory.
    /// </summary>
    private bool isLoadFromSaveTorch = false;

    /// <summary>
    /// zero means nothing is held. The values are saved as ints under EquipedTorch, so reordering
    /// them changes what saved games restore.
    /// </summary>
    public enum SecondaryItems { zero, Torch, Bucket };
    public SecondaryItems secondaryItemType;

    void Awake()
    {
        referenceDB = GetComponent<InventoryDB>();
    }

    /// <summary>
    /// Enumerator instances kept for StartCoroutine and StopCoroutine. The water one is replaced
    /// with a new instance after each stop, so gathering starts again from zero ticks.
    /// </summary>
    IEnumerator torchDestroy;
    IEnumerator gatheringWater;
    void Start()
    {
        torchDestroy = torchDestroyCoroutine();
        gatheringWater = WaterGathering();
        if (playerAttackScript == null)
        {
            playerAttackScript = gameObject.GetComponent<PlayerAttack>();
        }

        // The slot icons are the third child (index 2) of each slot button, and the attack icon is
        // the second child of the attack button.
        weaponSlotImage = weaponSlotButton.transform.GetChild(2).GetComponent<Image>();
        torchSlotImage = torchSlotButton.transform.GetChild(2).GetComponent<Image>();
        buttonAttackImage = buttonAttack.transform.GetChild(1).GetComponent<Image>();

        //load equipted tool from save file
        if (PlayerPrefs.HasKey("PosX"))
        {
            // A saved PosX key marks an existing save, and only then are the equipped items
            // restored. Otherwise both equipment keys are deleted, so a new game starts with
            // nothing equipped.
            if (PlayerPrefs.HasKey("EquipedWeapon"))
            {
                // Set before equipWeapon so that the call does not look the weapon up in the
                // inventory or remove it.
                isLoadFromSaveWeapon = true;

                equipWeapon(PlayerPrefs.GetInt("EquipedWeapon"));
            }
            else
            {
                Debug.Log("From PlayerStats Сохранение экипированного оружия не найдено");
                isLoadFromSaveWeapon = false;
            }

            if (PlayerPrefs.HasKey("EquipedTorch"))
            {
                isLoadFromSaveTorch = true;
                // The stored int is cast back to the enum. The flag set just above stops the equip
                // from removing tempItem from the inventory.
                equipSecondaryItem((SecondaryItems)PlayerPrefs.GetInt("EquipedTorch"));
            }
            else
            {
                isLoadFromSaveTorch = false;
                Debug.Log("From PlayerStats Сохранение экипированного факела не найдено");
            }

        }
        else
        {
            //FirstMission tut
            PlayerPrefs.DeleteKey("EquipedWeapon");
            PlayerPrefs.DeleteKey("EquipedTorch");
        }

    }

    /// <summary>
    /// Writes the keys of slots that are filled and deletes those of empty slots, so a weapon or
    /// torch that is gone is not restored by the next load.
    /// </summary>
    public void saveEquipedObjects()
    {
        // Unity treats a destroyed object as false here, so a weapon that broke from wear deletes
        // the key instead of being saved.
        if (weaponEquiped)
        {
            PlayerPrefs.SetInt("EquipedWeapon", equipedWeaponId);
        }
        else
        {
            PlayerPrefs.DeleteKey("EquipedWeapon");
        }
        if (secondaryItemEquiped)
        {
            // The value is the type, so loading restores a torch or a bucket, as it was saved.
            PlayerPrefs.SetInt("EquipedTorch", (int)secondaryItemType);
        }
        else
        {
            PlayerPrefs.DeleteKey("EquipedTorch");
        }
    }

    //МЕТОДЫ ДЛЯ РАБОТЫ С ВОДОЙ

    public void StartGatheringWater()
    {
        // Only a bucket can gather water. With any other item, or none, the call does nothing.
        if (secondaryItemType == SecondaryItems.Bucket)
        {
            Debug.LogWarning("StartGatheringWater");
            StartCoroutine(gatheringWater);
        }
    }

    public void FailGatheringWater()
    {
        // Stops the run and swaps in a new enumerator, so the next StartGatheringWater counts from
        // tick 0. The bar is also cleared.
        StopCoroutine(gatheringWater);
        Debug.LogWarning("FailGatheringWater");
        gatheringWater = WaterGathering();
        waterGather.fillAmount = 0;
    }

    /// <summary>
    /// Each tick adds 1/35 to the bar and then waits 0.3 s. Tick 7 shows 0.2, and after the wait
    /// that follows tick 35 (about 10.5 s in all) GetDirtyWater runs and the bar is cleared.
    /// </summary>
    IEnumerator WaterGathering()
    {
        Debug.LogWarning("StartGatheringWater->WaterGathering");
        int ticks = 0;
        while (true)
        {
            ticks++;
            waterGather.fillAmount = ticks / 35F;
            yield return new WaitForSeconds(0.3f);
            if (ticks >= 35) 
            {
                GetDirtyWater();
                waterGather.fillAmount = 0;
                break;
            }
        }

    }

    void GetDirtyWater()
    {
        // Adds an inventory entry with id 29 and count 5, named from TypeItem.BadWater. It then
        // prepares a new gathering enumerator and destroys the bucket. DestroySecondaryItem acts
        // only if the bucket is still the held type.
        referenceDB.addItem(new ContentOfInventory { id = 29 , name = TypeItem.BadWater.ToString(), count = 5, durability = 0 });
        StopCoroutine(gatheringWater);
        gatheringWater = WaterGathering();
        DestroySecondaryItem(SecondaryItems.Bucket);
    }



    public void PickUpButton()
    {
        // nearestDrop must already point at a drop that has a DB_Item. That item adds itself to
        // the inventory, then the reference is cleared and the panel hidden.
        nearestDrop.GetComponent<DB_Item>().AddItem(referenceDB);
        nearestDrop = null;
        pickUpPanel.SetActive(false);
    }

    public void UpgradeButton()
    {

        // Shows the dialog. Only item id 16 gets requirement text, so for ids 17 and 18 the text
        // left from before stays.
        upgradeDialog.SetActive(true);
        int _itemCraftID = upgradeItem.GetComponent<DB_Item>().id;
        switch (_itemCraftID)
        {
            case 16:
                upgradeText.text = "Для улушчения: Камень 5, Дерево 5";
                break;
            case 17:
                break;
            case 18:
                break;
        }
    }

    public void UpgradeDialog()
    {
        // The text starts as the failure message and is replaced only when an upgrade succeeds.
        // Whatever the outcome, the selected item reference is cleared and the dialog hidden at
        // the end.
        upgradeButton.SetActive(false);
        upgradeText.text = "Провал";
        int _itemCraftID = upgradeItem.GetComponent<DB_Item>().id;
        switch (_itemCraftID)
        {
            case 16:
                // An upgrade crafts the item whose id is one higher, after checking the
                // ingredients listed under that item's name. So 16 becomes 17 and 17 becomes 18,
                // the selected object is destroyed, and 18 has no upgrade.
                if (referenceDB.dts.checkTheIngredients(referenceDB.getNameItem(_itemCraftID + 1)))
                {
                    upgradeText.text = "00000";
                    referenceDB.craftItem(_itemCraftID + 1, 1);
                    Destroy(upgradeItem);
                    upgradeText.text = "Успешно";
                }
                break;

            case 17:
                if (referenceDB.dts.checkTheIngredients(referenceDB.getNameItem(_itemCraftID + 1)))
                {
                    upgradeText.text = "Успешно";
                    referenceDB.craftItem(_itemCraftID + 1, 1);
                    Destroy(upgradeItem);
                }
                break;
            case 18:
                break;

        }

        upgradeItem = null;
        upgradeDialog.SetActive(false);
    }


    //Собственно экипировка оружия
    public void equipWeapon(int weaponId)
    {
        // On a normal equip, the weapon record with this id becomes tempWeapon and is removed from
        // the inventory. Its durability later seeds the spawned object. Only ids 1, 15, 19 and 20
        // spawn anything; any other id just sets the id and the flag.
        Debug.LogWarning("equipWeapon");
        if (!isWeaponEquiped)
        {
            if (!isLoadFromSaveWeapon) //если сейв был пустой
            {
                referenceDB.tempWeapon = referenceDB.dts.getWeaponWithId(weaponId);
                referenceDB.removeWeapon(referenceDB.tempWeapon);
                Debug.LogWarning(referenceDB.tempWeapon.ToString());
            }
            else//если сейв не был пустой
            {
                isLoadFromSaveWeapon = false;
            }

            if (referenceDB == null)
            {
                referenceDB = GetComponent<InventoryDB>();
            }

            equipedWeaponId = weaponId;

            isWeaponEquiped = true;

            // Every case spawns the prefab and marks it inside, so it is not picked up or thrown.
            // It parents the prefab to a hand anchor, adds its damage, sets both icons from the
            // item's nameRes and copies durability into the item and the bar.
            switch (weaponId)
            {
                case 1://axe
                    Debug.Log("PlayerEquipSystemBark: топор экипирован");
                    GetComponent<PlayerAttack>().isRanged = false;
                    weaponEquiped = Instantiate(Resources.Load("Items/Axe") as GameObject, weaponBox.transform.position, weaponBox.transform.rotation); //eto chisto vidimaya chast orujiya potom dlya igroka s nim ne vzaimod.

                    weaponEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Service.TypeObjectInventory.inside; //eto chtob luchom ne kidal orujie
                    weaponEquiped.transform.SetParent(weaponBox.transform);
                    changeDamage(weaponEquiped, true);

                    weaponSlotImage.color = new Color(255, 255, 255, 255);
                    weaponSlotImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    buttonAttackImage.color = new Color(255, 255, 255, 255);
                    buttonAttackImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);


                    // Only the axe falls back to a full 300 when no inventory record was looked
                    // up, as on a restore from save.
                    if (referenceDB.tempWeapon == null)//если это первая экипировка топора
                    {
                        weaponEquiped.GetComponent<DB_Item>().durability = 300;
                        Debug.Log("PlayerEquipItem referenceDB.tempWeapon == null");
                    }
                    else
                    {
                        weaponEquiped.GetComponent<DB_Item>().durability = referenceDB.tempWeapon.durability;
                    }
                    weaponDurability.fillAmount = weaponEquiped.GetComponent<DB_Item>().durability / 300F;
                    weaponDurability.color = Color.white;

                    break;

                case 15://PickAxe
                    Debug.Log("PlayerEquipSystemBark: кирка экипирована");
                    GetComponent<PlayerAttack>().isRanged = false;
                    // The pickaxe is spawned turned by -90 degrees about X relative to the weapon
                    // anchor.
                    weaponEquiped = Instantiate(Resources.Load("Items/PickAxe") as GameObject, weaponBox.transform.position, weaponBox.transform.rotation * Quaternion.Euler(-90, 0, 0)); //eto chisto vidimaya chast orujiya potom dlya igroka s nim ne vzaimod.

                    weaponEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Service.TypeObjectInventory.inside; //eto chtob luchom ne kidal orujie
                    weaponEquiped.transform.SetParent(weaponBox.transform);
                    changeDamage(weaponEquiped, true);

                    weaponSlotImage.color = new Color(255, 255, 255, 255);
                    weaponSlotImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    buttonAttackImage.color = new Color(255, 255, 255, 255);
                    buttonAttackImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    weaponEquiped.GetComponent<DB_Item>().durability = referenceDB.tempWeapon.durability;

                    weaponDurability.fillAmount = weaponEquiped.GetComponent<DB_Item>().durability / 300F;
                    weaponDurability.color = Color.white;

                    break;

                case 19://Spear
                    Debug.Log("PlayerEquipSystemBark: Spear экипирована");
                    GetComponent<PlayerAttack>().isRanged = false;
                    weaponEquiped = Instantiate(Resources.Load("Items/Spear") as GameObject, weaponBox.transform.position, weaponBox.transform.rotation); //eto chisto vidimaya chast orujiya potom dlya igroka s nim ne vzaimod.

                    weaponEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Service.TypeObjectInventory.inside; //eto chtob luchom ne kidal orujie
                    weaponEquiped.transform.SetParent(weaponBox.transform);
                    changeDamage(weaponEquiped, true);

                    weaponSlotImage.color = new Color(255, 255, 255, 255);
                    weaponSlotImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    buttonAttackImage.color = new Color(255, 255, 255, 255);
                    buttonAttackImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    weaponEquiped.GetComponent<DB_Item>().durability = referenceDB.tempWeapon.durability;

                    weaponDurability.fillAmount = weaponEquiped.GetComponent<DB_Item>().durability / 300F;
                    weaponDurability.color = Color.white;

                    break;
                case 20://Bow
                    Debug.Log("PlayerEquipSystemBark: Bow экипирована");

                    // The bow goes into the torch anchor, so any secondary item is unequipped
                    // first. isRanged is turned on here, and changeDamage with isPlus false turns
                    // it off again on unequip.
                    UnequipSecondatyItem(); //убирает вспомогательный предмет (такой как факел или лопата)
                    weaponEquiped = Instantiate(Resources.Load("Items/Bow") as GameObject, torchBox.transform.position, torchBox.transform.rotation);//то что появляется в руках
                    GetComponent<PlayerAttack>().isRanged = true;

                    weaponEquiped.GetComponent<DB_Item>()._typeObjectInventory = DB_Service.TypeObjectInventory.inside; //чтобы не подбирал
                    weaponEquiped.transform.SetParent(torchBox.transform);
                    changeDamage(weaponEquiped, true);

                    weaponSlotImage.color = new Color(255, 255, 255, 255);
                    weaponSlotImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    buttonAttackImage.color = new Color(255, 255, 255, 255);
                    buttonAttackImage.sprite = Resources.Load<Sprite>("Icons/" + weaponEquiped.GetComponent<DB_Item>().nameRes);

                    weaponEquiped.GetComponent<DB_Item>().durability = referenceDB.tempWeapon.durability;
                    weaponDurability.fillAmount = weaponEquiped.GetComponent<DB_Item>().durability / 300F;
                    weaponDurability.color = Color.white;


                    break;
            }
            Debug.LogWarning("equipWeapon Finished");

        }
        else
        {
            Debug.Log("Оружие уже экипировано");
            // The current weapon goes back to the inventory with its durability. The recursive
            // call then finds the flag cleared and equips the new weapon, and the slots are
            // rebuilt afterwards so they show the returned item.
            unEquipWeapon();
            equipWeapon(weaponId);
            referenceDB.creatingWeaponSlots();//обновляем инвентарь в тулзах для отражения снятого предмета

        }
    }

    /// <summary>
    /// Adds (isPlus true) or subtracts (false) the item's damageScores across PlayerAttack's three
    /// damage values, weighted by damage type. The matching target gets the full value, creep
    /// always gets the full value, and the other targets get half. For example, a wood item with 10
    /// gives +10 tree, +10 creep and +5 rock. Adds and removals must be paired on the same item so
    /// the totals return to their base.
    /// </summary>
    public void changeDamage(GameObject weaponEquiped, bool isPlus)
    {
        switch (isPlus)
        {
            case false:
                playerAttackScript.isRanged = false;
                switch (weaponEquiped.GetComponent<DB_Item>()._typeOfDamage)
                {
                    case DB_Service.TypeOfDamage.wood:
                        playerAttackScript.treeDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.creepDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.rockDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        break;
                    case DB_Service.TypeOfDamage.rock:
                        playerAttackScript.treeDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        playerAttackScript.creepDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.rockDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores;
                        break;
                    case DB_Service.TypeOfDamage.creep:
                        playerAttackScript.treeDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        playerAttackScript.creepDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.rockDamage -= weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        break;
                }
                break;
            case true:
                switch (weaponEquiped.GetComponent<DB_Item>()._typeOfDamage)
                {
                    case DB_Service.TypeOfDamage.wood:
                        playerAttackScript.treeDamage += weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.creepDamage += weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.rockDamage += weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        break;
                    case DB_Service.TypeOfDamage.rock:
                        playerAttackScript.treeDamage += weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        playerAttackScript.creepDamage += weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.rockDamage += weaponEquiped.GetComponent<DB_Item>().damageScores;
                        break;
                    case DB_Service.TypeOfDamage.creep:
                        playerAttackScript.treeDamage += weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        playerAttackScript.creepDamage += weaponEquiped.GetComponent<DB_Item>().damageScores;
                        playerAttackScript.rockDamage += weaponEquiped.GetComponent<DB_Item>().damageScores / 2;
                        break;
                }
                break;
        }

    }


    //Снятие оружия
    public void unEquipWeapon()
    {
        // Without a weapon object this does nothing. Otherwise it removes the damage, dims the
        // images and adds a new inventory entry that keeps id, name, count and durability, so wear
        // carries over to the next equip.
        if (weaponEquiped == null)
        {
            return;
        }
        isWeaponEquiped = false;
        changeDamage(weaponEquiped, false);

        // Dividing white by 256 sets every channel, alpha included, to 1/256, which leaves the
        // image almost invisible.
        weaponSlotImage.color = Color.white / 256;
        buttonAttackImage.color = Color.white / 256;
        weaponDurability.color = Color.white / 256;

        var weaponItem = weaponEquiped.GetComponent<DB_Item>();
        referenceDB.addItem(new ContentOfInventory { id = weaponItem.id, name = weaponItem.nameRes, count = weaponItem.count, durability = weaponItem.durability });

        Destroy(weaponEquiped.gameObject);
    }

    /// <summary>
    /// Unlike unEquipWeapon, nothing goes back to the inventory, so the weapon is lost. A weapon
    /// object must exist.
    /// </summary>
    public void destroyWeapon()
    {
        changeDamage(weaponEquiped, false);

        weaponSlotImage.color = Color.white / 256;
        buttonAttackImage.color = Color.white / 256;

        Destroy(weaponEquiped.gameObject);

        weaponEquiped = null;
        isWeaponEquiped = false;
    }

    public void desDurability(int disDurability)
    {
        if (weaponEquiped != null)
        {
            // Wear is subtracted only while durability stays above zero. With durability 5, a wear
            // of 4 leaves 1 (bar 1/300), while a wear of 5 or more destroys the weapon.
            if (weaponEquiped.GetComponent<DB_Item>().durability > disDurability)
            {
                weaponEquiped.GetComponent<DB_Item>().durability -= disDurability;
                weaponDurability.fillAmount = weaponEquiped.GetComponent<DB_Item>().durability / 300F;
            }
            else
            {
                destroyWeapon();
            }
        }
    }

    public void equipSecondaryItem(SecondaryItems typeToEquip)
    {
        // Asking for the type already held shows the warning panel. Otherwise the current item
        // goes back to the inventory before the new type is recorded.
        if (secondaryItemType != typeToEquip)
        {
            UnequipSecondatyItem();
            secondaryItemType = typeToEquip;

            switch (typeToEquip)
            {
                case SecondaryItems.Torch:
                    if (!isLoadFromSaveTorch)
                    {
                        // Outside a restore, referenceDB.tempItem is removed from the inventory,
                        // so callers must set it to the chosen item beforehand.
                        referenceDB.removeItem(referenceDB.tempItem);
                    }
                    isLoadFromSaveTorch = false;

                    // The prefab path comes from the enum name, for example Items/Torch.
                    secondaryItemEquiped = Instantiate(Resources.Load("Items/" + typeToEquip) as GameObject, torchBox.transform.position, Quaternion.identity);
                    DB_Item torchItem = secondaryItemEquiped.GetComponent<DB_Item>();
                    torchItem._typeObjectInventory = DB_Service.TypeObjectInventory.inside;
                    secondaryItemEquiped.transform.SetParent(torchBox.transform);

                    torchSlotImage.color = Color.white;
                    torchDurability.color = Color.white;

                    // A torch takes its durability from tempDurability and starts the per-second
                    // drain. A bucket below gets 0 and no drain.
                    torchItem.durability = tempDurability;
                    torchSlotImage.sprite = Resources.Load<Sprite>("Icons/" + torchItem.nameRes);

                    StartCoroutine(torchDestroy);
                    break;

                case SecondaryItems.Bucket:
                    if (!isLoadFromSaveTorch)
                    {
                        referenceDB.removeItem(referenceDB.tempItem);
                    }
                    isLoadFromSaveTorch = false;

                    secondaryItemEquiped = Instantiate(Resources.Load("Items/" + typeToEquip) as GameObject, torchBox.transform.position, Quaternion.identity);
                    DB_Item secondaryItemEquipedDBItem = secondaryItemEquiped.GetComponent<DB_Item>();
                    secondaryItemEquipedDBItem._typeObjectInventory = DB_Service.TypeObjectInventory.inside;
                    secondaryItemEquiped.transform.SetParent(torchBox.transform);

                    torchSlotImage.color = Color.white;
                    torchDurability.color = Color.white;

                    secondaryItemEquipedDBItem.durability = 0;
                    torchSlotImage.sprite = Resources.Load<Sprite>("Icons/" + secondaryItemEquipedDBItem.nameRes);

                    break;
            }

            Debug.Log("FROM PlayerEquipSystemBark SecondaryItem экипирован");
        }
        else
        {
            warningWeaponEquipedDialogBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Every second, lowers the torch's durability by 1 and refreshes the bar. Once durability is
    /// below 2, the torch is destroyed. A torch at 300 burns down to 1 over 299 seconds and goes on
    /// the next tick.
    /// </summary>
    IEnumerator torchDestroyCoroutine()
    {
        while (true)
        {
            Debug.Log("torchDestroyCoroutine");
            yield return new WaitForSeconds(1f);

            if (secondaryItemEquiped.GetComponent<DB_Item>().durability < 2)
            {
                DestroySecondaryItem(SecondaryItems.Torch);
            }
            else
            {
                secondaryItemEquiped.GetComponent<DB_Item>().durability -= 1;
                torchDurability.fillAmount = secondaryItemEquiped.GetComponent<DB_Item>().durability / 300F;
            }
        }
    }

    public void DestroySecondaryItem(SecondaryItems typeToDestroy)
    {
        // Acts only if this type is still the one held, so a call naming the other type does
        // nothing.
        if (secondaryItemType != typeToDestroy)
        {
            return;
        }
        // The next torch starts full. The object is destroyed without returning to the inventory,
        // and the drain coroutine is stopped.
        tempDurability = 300;
        secondaryItemType = SecondaryItems.zero;
        torchSlotImage = torchSlotButton.transform.GetChild(2).GetComponent<Image>();

        weaponDurability.color = Color.white / 256;
        torchSlotImage.color = Color.white / 256;
        torchDurability.color = Color.white / 256;

        Destroy(secondaryItemEquiped.gameObject);
        StopCoroutine(torchDestroy);
    }

    /// <summary>
    /// Returns the held item to the inventory as a new entry with id, name and count. The drain is
    /// stopped and the type is reset to zero.
    /// </summary>
    public void UnequipSecondatyItem()
    {
        if (secondaryItemEquiped == null)
        {
            return;
        }

        torchDurability.fillAmount = 0;

        // Keeps a torch's remaining durability for the next equip, since the inventory entry
        // added below carries no durability. A bucket's 0 is not kept.
        if (secondaryItemType == SecondaryItems.Torch)
        {
            tempDurability = secondaryItemEquiped.GetComponent<DB_Item>().durability; //save data from destroyed torch
        }

        StopCoroutine(torchDestroy);
        secondaryItemType = SecondaryItems.zero;
        torchSlotImage = torchSlotButton.transform.GetChild(2).GetComponent<Image>();

        weaponDurability.color = Color.white / 256;
        torchSlotImage.color = Color.white / 256;

        referenceDB.addItem(new ContentOfInventory
        {
            id = secondaryItemEquiped.GetComponent<DB_Item>().id,
            name = secondaryItemEquiped.GetComponent<DB_Item>().nameRes,
            count = secondaryItemEquiped.GetComponent<DB_Item>().count
        });
        Destroy(secondaryItemEquiped.gameObject);
    }

    public bool CheckPotTemperature(int value)
    {
        // The slider shows temperature as a fraction of CookingSystem.maxTemperature, for example
        // 50 of 100 gives 0.5. The method returns whether the pot reaches value and shows the
        // warning if it does not.
        CookingSystem pot = cookingPot.GetComponent<CookingSystem>();
        potTemperature.value = (float)pot.temperature / CookingSystem.maxTemperature;
        if (pot.temperature >= value)
        {
            return true;
        }
        else
        {
            warningPotTemperature.SetActive(true);
            return false;
        }

    }
    public void Sleep()
    {
        // Runs only while sleepTimer is below the time since the level loaded. It restarts the sun
        // controller, resets the stats and then sets food to a third of the reset value (90
        // becomes 30), so the order of these two steps matters.
        if (sleepTimer < Time.timeSinceLevelLoad)
        {
            MySingletonClass.Instance.refSuncontroller.Start();
            var playerStats = this.GetComponent<PlayerStats>();
            playerStats.SetStartStats();
            playerStats.curEat = playerStats.curEat / 3;
            SleepIcon.SetActive(false);

        }
    }
    public void disTemperature(int value)
    {
        // The temperature is lowered only if the pot holds at least value, so 40 minus 30 leaves
        // 10 while 40 minus 50 changes nothing. The slider is refreshed before and after.
        CookingSystem pot = cookingPot.GetComponent<CookingSystem>();
        potTemperature.value = (float)pot.temperature / CookingSystem.maxTemperature;

        if (pot.temperature >= value)
        {
            pot.temperature -= value;
            potTemperature.value = (float)pot.temperature / CookingSystem.maxTemperature;
        }
    }
    /// <summary>
    /// Sleep compares this with Time.timeSinceLevelLoad.
    /// </summary>
    float sleepTimer = 0f;
}
