/*
 * Runs in edit mode and play mode. Each time the component is enabled, it builds a new parent
 * hierarchy and scatters trees, rocks, creeps and underwater plants over tagged surfaces. Each
 * placement attempt fires one downward RaycastAll from a random point and walks the hits in order.
 * A "Water" hit ends the attempt. The first matching surface hit either places one object or ends
 * the attempt on a height check. Each kind of object gets its own child group, and maxNum sets how
 * many attempts each kind gets.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Generation : MonoBehaviour
{
    public GameObject[] trees;
    public GameObject[] creeps;
    public GameObject[] rocks;
    public GameObject[] underwater;
    /// <summary>
    /// This is recreated on every OnEnable, so toggling the component adds another full set of
    /// objects beside the earlier ones.
    /// </summary>
    private GameObject parentObject;
    public string parent = "Location";
    public string Tag = "Terrain";
    public float deltaPos = 5;
    /// <summary>
    /// The attempt counts derive from this: with 500, trees get 1000 attempts, rocks 250, creeps
    /// 100 and algae 166 (integer division).
    /// </summary>
    public int maxNum = 500;
    /// <summary>
    /// Ray origins are drawn inside a sphere of this radius, centred this far above the generator,
    /// so with 500 they lie between 0 and 1000 units up.
    /// </summary>
    public float range = 500;

    private void OnEnable()
    {
        parentObject = new GameObject(parent);
        GenerateTrees();
        GenerateRocks();
        GenerateCreeps();
        GenerateAlgae();
    }

    private void GenerateAlgae()
    {
        var algaeParent = new GameObject("Algae");
        algaeParent.transform.SetParent(parentObject.transform);
        for (int i = 0; i < maxNum / 3; i++)
        {
            // Algae origins use a sphere 1.1 times wider, so with range 500 the centre is 500 up
            // and the radius is 550.
            Vector3 randomPos = transform.position + Random.insideUnitSphere * range * 1.1f + Vector3.up * range;
            RaycastHit[] raycastHits = Physics.RaycastAll(randomPos, -Vector3.up);
            for (int j = 0; j < raycastHits.Length; j++)
            {
                if (raycastHits[j].transform.tag == "Water")
                {
                    break;
                }
                if (raycastHits[j].transform.tag == Tag || raycastHits[j].transform.tag == "UnderWater")
                {
                    GameObject go;
                    // Only hits at or below y = -1.5 get a plant; a higher matching hit ends the
                    // attempt with nothing placed.
                    if (raycastHits[j].point.y > -1.5f)
                        break;
                    if (raycastHits[j].point.y < 85)
                    {
                        go = Instantiate(underwater[Random.Range(0, underwater.Length)],
                            raycastHits[j].point,
                            Quaternion.Euler(0, Random.Range(0, 360), 0));
                        go.transform.parent = algaeParent.transform;
                    }
                    break;

                }
            }
        }

    }
    private void GenerateRocks()
    {
        var rocksParent = new GameObject("littleRocks");
        rocksParent.transform.SetParent(parentObject.transform);
        for (int i = 0; i < maxNum / 2; i++)
        {
            Vector3 randomPos = transform.position + Random.insideUnitSphere * range + Vector3.up * range;
            RaycastHit[] raycastHits = Physics.RaycastAll(randomPos, -Vector3.up);
            for (int j = 0; j < raycastHits.Length; j++)
            {
                if (raycastHits[j].transform.tag == "Water")
                {
                    break;
                }
                if (raycastHits[j].transform.tag == Tag)
                {
                    // Rocks need a hit at y = 7 or higher.
                    if (raycastHits[j].point.y < 7)
                        break;
                    int rndGoId = Random.Range(0, rocks.Length);
                    GameObject rock = Instantiate(rocks[rndGoId],
                        raycastHits[j].point,
                        Quaternion.Euler(raycastHits[j].normal + Vector3.up * Random.Range(0, 360)));
                    rock.transform.parent = rocksParent.transform;
                    // Setting up replaces the rotation so that the rock's up axis matches the
                    // surface normal at the hit point.
                    rock.transform.up = raycastHits[j].normal;
                    // The prefab at index 5 keeps its own scale; every other rock gets an
                    // independent scale from 1 to 3 on each axis.
                    if (rndGoId != 5)
                    {
                        rock.transform.localScale = new Vector3(Random.Range(1f, 3f), Random.Range(1f, 3f), Random.Range(1f, 3f));
                    }
                    break;
                }
            }
        }
    }
    private void GenerateCreeps()
    {
        var creepsParent = new GameObject("Creeps");
        creepsParent.transform.SetParent(parentObject.transform);
        for (int i = 0; i < maxNum / 5; i++)
        {
            Vector3 randomPos = transform.position + Random.insideUnitSphere * range + Vector3.up * range;
            RaycastHit[] raycastHits = Physics.RaycastAll(randomPos, -Vector3.up);
            for (int j = 0; j < raycastHits.Length; j++)
            {
                if (raycastHits[j].transform.tag == "Water")
                {
                    break;
                }
                if (raycastHits[j].transform.tag == Tag)
                {
                    // Creeps need a hit at y = 4 or higher, with no upper limit.
                    if (raycastHits[j].point.y < 4)
                        break;
                    int rndGoId = Random.Range(0, creeps.Length);
                    GameObject creep = Instantiate(creeps[rndGoId],
                        raycastHits[j].point,
                        Quaternion.Euler(raycastHits[j].normal + Vector3.up * Random.Range(0, 360)));
                    creep.transform.parent = creepsParent.transform;
                    break;
                }
            }
        }
    }
    private void GenerateTrees()
    {
        var treesParent = new GameObject("Trees");
        treesParent.transform.SetParent(parentObject.transform);
        for (int i = 0; i < maxNum * 2; i++)
        {
            Vector3 randomPos = transform.position + Random.insideUnitSphere * range + Vector3.up * range;
            RaycastHit[] raycastHits = Physics.RaycastAll(randomPos, -Vector3.up);
            for (int j = 0; j < raycastHits.Length; j++)
            {
                if (raycastHits[j].transform.tag == "Water")
                {
                    break;
                }
                if (raycastHits[j].transform.tag == Tag)
                {
                    GameObject go;
                    // Trees need a terrain hit with y in [4.5, 85); a hit at 85 or above places
                    // nothing but still ends the attempt.
                    if (raycastHits[j].point.y < 4.5f)
                        break;
                    if (raycastHits[j].point.y < 85)
                    {
                        // Random.Range with int bounds excludes the upper bound, so the index
                        // stays inside the array and the yaw is a whole number of degrees from 0
                        // to 359.
                        go = Instantiate(trees[Random.Range(0, trees.Length)],
                            raycastHits[j].point,
                            Quaternion.Euler(0, Random.Range(0, 360), 0));
                        go.transform.parent = treesParent.transform;
                    }
                    break;

                }
            }
        }
    }
}
