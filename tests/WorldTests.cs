/*
 * Tests the island's generated content and the pools: Generation placing trees, rocks, creeps and
 * algae under a Location object within height limits, what one spot yields depending on the ground
 * and water under it, object pools handing out copies and growing, and creeps waking near the
 * player. Placed reads a group's children after checking that the group sits under Location.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    static List<Transform> Placed(string group)
    {
        var parent = GameObject.Find(group).transform;
        // Every group is expected to be a child of Location, so destroying Location removes all of
        // them together.
        Assert.Equal("Location", parent.parent.gameObject.name);
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToList();
    }

    [Fact]
    public void GenerationPlacesEachKindWithinItsHeightRules()
    {
        Build("island");
        var trees = Placed("Trees");
        var rocks = Placed("littleRocks");
        var creeps = Placed("Creeps");
        var algae = Placed("Algae");
        // Each group must have members, or the Assert.All checks below would pass on nothing.
        Assert.All(new[] { trees, rocks, creeps, algae }, group => Assert.NotEmpty(group));
        Assert.All(trees, t => Assert.InRange(t.position.y, 4.5f, 85));
        Assert.All(rocks, t => Assert.True(t.position.y >= 7));
        Assert.All(creeps, t => Assert.True(t.position.y >= 4));
        // Under the water's surface (x over 80) nothing grows.
        Assert.All(algae, t => Assert.True(t.position.y <= -1.5f && t.position.x < 80));
        // Big rocks are expected at scale 4, and stones at a z scale from 1 to 3.
        Assert.All(rocks.Where(t => t.gameObject.name == "BigRock(Clone)"), t => Assert.Equal(4, t.localScale.x));
        Assert.All(rocks.Where(t => t.gameObject.name == "Stone(Clone)"), t => Assert.InRange(t.localScale.z, 1, 3));
    }

    [Fact]
    public void WaterOrTooLowGroundUnderTheRayPlacesNothing()
    {
        Build("island");
        var generation = GameObject.Find("Generation").GetComponent<Generation>();
        // A small range keeps each Generate call to the spot under the generator.
        generation.range = 5;
        string Generate(float x, float z)
        {
            Object.Destroy(GameObject.Find("Location"));
            generation.transform.position = new Vector3(x, 5, z);
            // Switching the component off and on makes it generate again at the new spot, as the
            // calls below rely on.
            generation.enabled = false;
            generation.enabled = true;
            return string.Join(",", new[] { "Trees", "littleRocks", "Creeps", "Algae" }.Where(g => Placed(g).Count > 0));
        }
        // Nothing is expected at x 100 or at x -80, only trees and creeps at (50, 50), and only
        // algae at x -100.
        Assert.Equal("", Generate(100, 0));
        Assert.Equal("", Generate(-80, 0));
        Assert.Equal("Trees,Creeps", Generate(50, 50));
        Assert.Equal("Algae", Generate(-100, 0));
    }

    [Fact]
    public void PoolsFillHandOutGrowAndTakeBackTheirCopies()
    {
        Build("island");
        var root = GameObject.Find("Feather_Root").transform;
        Assert.Same(GameObject.Find("Instances").transform, root.parent);
        int Out() => Enumerable.Range(0, root.childCount).Count(i => root.GetChild(i).gameObject.activeSelf);
        // The feather pool starts with 10 copies, one of them active.
        Assert.Equal((10, 1), (root.childCount, Out()));
        Run(2);
        Assert.Equal(2, Out());
        Run(18);
        // After 20 seconds 11 copies are active, so the pool has made one more than it started
        // with.
        Assert.Equal((11, 11), (root.childCount, Out()));

        var prefab = Resources.Load("Items/Torch") as GameObject;
        var pool = new Pool { prefab = prefab, size = 1 };
        PoolsManager.RegisterPool(pool);
        pool.Initialize();
        // A pool of size 1, registered by hand, gives out its one copy; a second Spawn is expected
        // to return null rather than grow the pool.
        var torch = prefab.Spawn<DB_Item>(Vector3.one, Quaternion.identity);
        Assert.True(torch.gameObject.activeSelf);
        Assert.Null(prefab.Spawn(Vector3.zero, Quaternion.identity));
        // Despawn switches the copy off, and the next Spawn returns the same object.
        torch.gameObject.Despawn();
        Assert.False(torch.gameObject.activeSelf);
        Assert.Same(torch.gameObject, prefab.Spawn(Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void CreepsNearThePlayerComeAlive()
    {
        Build("island");
        var trigger = GameObject.Find("CreepTrigger");
        var lion = GameObject.Find("Lion(Clone)");
        var parts = new Behaviour[] { lion.GetComponent<AnimatorCreeps>(), lion.GetComponent<Animator>(), lion.GetComponent<NavMeshAgent>() };
        var model = lion.GetComponentInChildren<SkinnedMeshRenderer>();
        // The lion itself is sent into CreepTrigger; entering switches on its AnimatorCreeps,
        // Animator, NavMeshAgent and skinned renderer, and leaving switches them off.
        Touch(trigger, "OnTriggerEnter", lion);
        Assert.All(parts, p => Assert.True(p.enabled));
        Assert.True(model.enabled);
        Touch(trigger, "OnTriggerExit", lion);
        Assert.All(parts, p => Assert.False(p.enabled));
        Assert.False(model.enabled);
        // With isAnimationUsed set, entering again is expected to switch on AnimatorCreeps but
        // leave the Animator off.
        lion.GetComponent<AnimatorCreeps>().isAnimationUsed = true;
        Touch(trigger, "OnTriggerEnter", lion);
        Assert.False(lion.GetComponent<Animator>().enabled);
        Assert.True(lion.GetComponent<AnimatorCreeps>().enabled);
    }
}
