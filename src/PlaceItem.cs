/*
 * Lets the player place a world object in front of the camera and then either commit it to the
 * scene or return it to the inventory. A turnOn overload arms the system once placingItem is set.
 * Update then raycasts from the main camera each frame, finds the surface under the aimed point,
 * and moves and tilts the preview onto it. acceptPlaceItem registers the object for saving, adds
 * components chosen by its TypeHolder name, and spawns a fresh copy unless the inventory returns a
 * negative count. cancelPlaceItem gives the item back, and turnOffSystemPlaceItem stops the
 * per-frame placement.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceItem : MonoBehaviour 
{
    public bool isDebug;// опция для дебага

    //Система сохранения, подгрузки.
    public SaveAndLoad ganerationCore;
    
    //переменные для временного всплывающего окна
    public Image itemIcon;
    public Text itemText;

    //переменные для объединения предметов
    public bool isCombinable;
    /// <summary>
    /// Set when the aim ray passes a FirePlace-tagged collider while isCombinable is on, and reset
    /// by any other hit that is checked.
    /// </summary>
    public bool Combined;

    public GameObject placingItem;
    // ссылка на игрока
    private GameObject referencePlayer;
    // скорость игрока
    private float forwardSpeed;
    private float sideSpeed;
    /// <summary>
    /// Update places the item only while isTurnSystem is true and isPlacedItem is false; the turn
    /// on and off methods always change both together.
    /// </summary>
    private bool isPlacedItem;// был ли поставлен предмет
    private bool isTurnSystem;// включена ли система
    private GameObject referenceTerrain;
    // проверка на столкновения
    private bool isCollision = true;
    /// <summary>
    /// Helper object that marks the start of the downward sphere cast; it is created once in Start
    /// and moved every frame.
    /// </summary>
    private GameObject emptyGO;
    /// <summary>
    /// Height of the last surface hit accepted by the downward scan; it is restarted at -100 each
    /// frame.
    /// </summary>
    private float surfaceY;
    private GameObject camera;
    private bool isHitted;
    
	// Use this for initialization
	void Start () 
    {
        // The player and terrain are found by tag and the view ray comes from the main camera, so
        // all three must exist when Start runs.
        emptyGO = new GameObject("emptyGO");
        referencePlayer = GameObject.FindGameObjectWithTag("Player");
        referenceTerrain = GameObject.FindGameObjectWithTag("Terrain");
        camera = Camera.main.gameObject;
	}
    void Update()
    {
        if (isTurnSystem && !isPlacedItem)
        {

            if (isDebug)
            {
                Debug.DrawRay(camera.transform.position, camera.transform.forward * 15, Color.red);
            }
            RaycastHit[] hitsPlace, hitsBelow;
            RaycastHit hit;
                // Collects every collider within 15 units along the camera's view direction.
                hitsPlace = Physics.RaycastAll(camera.transform.position, camera.transform.forward, 15);
            
            isHitted = false;
            for (int i = 0; i < hitsPlace.Length; i++)
            {
                if (isCombinable) 
                {
                    if (hitsPlace[i].collider.tag == "FirePlace")
                    {
                        placingItem.transform.position = hitsPlace[i].transform.position;
                        Combined = true;
                    }
                    else
                    {
                        Combined = false;
                    }
                }
                // This check comes after the fireplace test, so the hit that follows the first
                // solid one is still tested for FirePlace before the loop stops.
                if (isHitted)
                {
                    break;
                }
                // Trigger colliders are ignored; the first solid hit in the array becomes the
                // aimed point.
                if (!hitsPlace[i].collider.isTrigger)
                {
                    if (isDebug)
                    {
                        Debug.DrawRay(hitsPlace[i].point, Vector3.up * 1000, Color.yellow);
                    }
                    isHitted = true;
                    // An upward sphere cast looks for a roof or overhang above the aimed point;
                    // starting the downward cast half a unit below it keeps that cast from landing
                    // on the roof.
                    if (Physics.SphereCast(hitsPlace[i].point, 1 / 3f, Vector3.up, out hit))
                    {
                        emptyGO.transform.position = hit.point - Vector3.up / 2;
                    }
                    else
                    {
                        // With nothing overhead, the downward cast starts 50 units above the aimed
                        // point.
                        emptyGO.transform.position = hitsPlace[i].point + Vector3.up * 50;
                    }
                    hitsBelow = Physics.SphereCastAll(emptyGO.transform.position, 1 / 3f, -Vector3.up);
                    surfaceY = -100;
                    if (isDebug)
                    {
                        Debug.DrawRay(emptyGO.transform.position, Vector3.down * 100, Color.green);

                    }
                    // Hits are applied while their heights keep rising, and the first solid hit
                    // lower than the last accepted one stops the scan. Example: heights 2, 5, 1
                    // place the item at 2, then at 5, and stop at 1, leaving it at 5.
                    for (int j = 0; j < hitsBelow.Length; j++)
                    {
                        if (!hitsBelow[j].collider.isTrigger)
                        {
                            if (isDebug)
                            {
                                Debug.LogWarning(hitsBelow[j].collider + " i= " + j);
                            }

                            if (surfaceY > hitsBelow[j].point.y)
                            {
                                break;
                            }
                            if (isDebug)
                            {
                                Debug.LogWarning(hitsBelow[j].collider + " Place " + j);
                                Debug.Log(hitsBelow[j].normal);
                                Debug.Log(Quaternion.Euler(hitsBelow[j].normal));
                            }
                            surfaceY = hitsBelow[j].point.y;
                            // второстепенный угол 
                            placingItem.transform.up = hitsBelow[j].normal;

                            // Multiplying on the right turns the item about its new up axis by the
                            // player's yaw, so it faces the player's heading while staying tilted
                            // to the surface.
                            placingItem.transform.rotation *= Quaternion.Euler(0, referencePlayer.transform.rotation.eulerAngles.y, 0);


                            placingItem.transform.position = hitsBelow[j].point;
                        }
                    }
                }

            }
        }
    }
    //включение системы предметов для размещения
    public void turnOnSystemPlaceItem()
    {
        // placingItem, itemIcon and itemText must already be set. The icon is loaded from
        // Resources/Icons by the item's nameRes, the text shows the count refreshItemIcon returns,
        // and the attack button is locked.
        Combined = false;
        isCombinable = false;
        GetComponent<LockUnlockPanelBark>().lockAttackButton();

        isPlacedItem = false;
        isTurnSystem = true;

        // The lookups are repeated in case Start found nothing or the objects have since been
        // destroyed.
        if (referenceTerrain == null)
        {
            referenceTerrain = GameObject.FindGameObjectWithTag("Terrain");
        }
        if (referencePlayer == null)
        {
            referencePlayer = GameObject.FindGameObjectWithTag("Player");
        }

        itemIcon.sprite = Resources.Load<Sprite>("Icons/" + placingItem.GetComponent<DB_Item>().nameRes);
        itemText.text = referencePlayer.GetComponent<InventoryDB>().refreshItemIcon(placingItem.GetComponent<DB_Item>().id).ToString();

        isPlacedItem = false;
        isTurnSystem = true;
    }
    /// <summary>
    /// Works like the parameterless overload, except that it turns fireplace snapping on by setting
    /// isCombinable to true.
    /// </summary>
    public void turnOnSystemPlaceItem(bool isCombinable)
    {
        Combined = false;
        this.isCombinable = true;
        GetComponent<LockUnlockPanelBark>().lockAttackButton();

        isPlacedItem = false;
        isTurnSystem = true;

        if (referenceTerrain == null)
        {
            referenceTerrain = GameObject.FindGameObjectWithTag("Terrain");
        }
        if (referencePlayer == null)
        {
            referencePlayer = GameObject.FindGameObjectWithTag("Player");
        }

        itemIcon.sprite = Resources.Load<Sprite>("Icons/" + placingItem.GetComponent<DB_Item>().nameRes);
        itemText.text = referencePlayer.GetComponent<InventoryDB>().refreshItemIcon(placingItem.GetComponent<DB_Item>().id).ToString();

        isPlacedItem = false;
        isTurnSystem = true;
    }
    // выключение системы размещения
    public void turnOffSystemPlaceItem()
    {
        // Unlocks the attack button and stops Update's placement; the preview object is left where
        // it is.
        GetComponent<LockUnlockPanelBark>().UnlockAttackButton();

        isPlacedItem = true;
        isTurnSystem = false;
    }
    // принятие положения предмета
    public void acceptPlaceItem()
    {
        // The preview is committed at its current pose, and its TypeHolder nameObject decides
        // which colliders and components it gets.
        TypeHolder placingType = placingItem.GetComponent<TypeHolder>();
        ganerationCore.GetComponent<SaveAndLoad>().objects.Add(placingItem);
        // Houses and the tent enable their own colliders further down, so only other items get a
        // new BoxCollider here.
        if (placingType.nameObject != "House1" && placingType.nameObject != "Tent" && placingType.nameObject != "House2")
        {
            if (placingType.nameObject == "Bed")
            {
                BoxCollider colBigger = placingItem.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
                BoxCollider col;
                col = placingItem.AddComponent<BoxCollider>();
                // The trigger box takes the child collider's size with its axes reordered y, z, x
                // and scaled by 1.3; a child size of (1, 2, 3) gives (2.6, 3.9, 1.3).
                col.size = new Vector3(colBigger.size.y, colBigger.size.z, colBigger.size.x)*1.3f;
                col.isTrigger = true;
                
            }
            else if (placingItem.transform.childCount > 0)
            {
                placingItem.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
            }
            else
            {
                placingItem.AddComponent<BoxCollider>();
            }

        }
        if (placingType.nameObject == "StoneBlock" | placingType.nameObject == "StoneWall")
        {

            placingItem.transform.GetChild(0).gameObject.AddComponent<NavMeshObstacle>();

        }
        if (placingType.nameObject == "House1")
        {

            placingItem.transform.GetChild(0).gameObject.AddComponent<NavMeshObstacle>();
            foreach (BoxCollider box in placingItem.GetComponentsInChildren<BoxCollider>())
            {
                box.enabled = true;
            }
        }
        if (placingType.nameObject == "Tent")
        {
            placingItem.AddComponent<NavMeshObstacle>();
            placingItem.GetComponent<MeshCollider>().enabled = true;
        }
        if (placingType.nameObject == "House2")
        {
            placingItem.GetComponentInChildren<MeshCollider>().enabled = true;
        }


        if (placingType.nameObject == "CookingPot")
        {
            // Adds a trigger sphere of radius 6 around the pot, together with a CookingSystem
            // component.
            SphereCollider potTrigger = placingItem.AddComponent<SphereCollider>();
            potTrigger.radius = 6;
            potTrigger.isTrigger = true;
            placingItem.AddComponent<CookingSystem>();
        }
        placingItem.AddComponent<TreesVisibility>();
        // A negative count from the inventory ends placement and drops the reference. Otherwise
        // the count is shown and a new copy from Resources/Items becomes the next preview, while
        // the placed object stays in the scene.
        int left = referencePlayer.GetComponent<InventoryDB>().refreshItemIcon(placingItem.GetComponent<DB_Item>().id);
        if (left < 0)
        {
            placingItem = null;
            turnOffSystemPlaceItem();
        }
        else
        {
            itemText.text = left.ToString();
            placingItem = Instantiate(Resources.Load("Items/" + placingItem.GetComponent<DB_Item>().nameRes) as GameObject);
        }
    }
    // отмена положения предмета
    public void cancelPlaceItem()
    {
        // Returns the previewed item using the id, nameRes and count from its DB_Item, rebuilds
        // the slots, then ends placement and destroys the preview, so placingItem must still hold
        // it.
        InventoryDB inventory = referencePlayer.GetComponent<InventoryDB>();
        inventory.addItem(new ContentOfInventory
        {
            id = placingItem.GetComponent<DB_Item>().id,
            name = placingItem.GetComponent<DB_Item>().nameRes,
            count = placingItem.GetComponent<DB_Item>().count
        });
        inventory.creatingSlots();
        turnOffSystemPlaceItem();
        Destroy(placingItem.gameObject);
    }
}
