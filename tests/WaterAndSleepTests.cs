/*
 * Tests the water trigger and sleep: the water following the player and cooling them, gathering
 * bad water with a bucket, drowning when the head stays under, and sleep resetting the day and the
 * stats. The body and the head are told apart by whose collider is sent to the trigger, the
 * player's or the object tagged head, and the asserts show that each has its own timing.
 */
using UnityEngine;
using Xunit;

public class WaterAndSleepTests : SceneTest
{
    static GameObject Water => GameObject.Find("WaterTrigger");

    [Fact]
    public void TheWaterFollowsThePlayerAndCoolsUntilThePlayerLeavesAboveIt()
    {
        Build("island");
        Player.transform.position = new Vector3(14, 7, 5);
        Run(0.02f);
        // The trigger is expected to take the player's x and z and sit at height 3.
        Assert.Equal("(14.00, 3.00, 5.00)", Water.transform.position.ToString());
        Touch(Water, "OnTriggerEnter", Player);
        Run(2.5f);
        Assert.Equal(85, Stats.curWarmLevel);
        // Still below the trigger's height: the cooling goes on.
        Player.transform.position = new Vector3(14, 1, 5);
        Touch(Water, "OnTriggerExit", Player);
        Run(1);
        // Between the asserts, warmth falls by 5 a second: 85, then 80, then 75.
        Assert.Equal(80, Stats.curWarmLevel);
        // Coming back up into it starts no second cooling.
        Touch(Water, "OnTriggerEnter", Player);
        Run(1);
        Assert.Equal(75, Stats.curWarmLevel);
        Player.transform.position = new Vector3(14, 7, 5);
        // Leaving from above the trigger stops the cooling, so two more seconds keep it at 75.
        Touch(Water, "OnTriggerExit", Player);
        Run(2);
        Assert.Equal(75, Stats.curWarmLevel);
    }

    [Fact]
    public void ABucketGathersBadWaterAndLeavingEarlyStartsItOver()
    {
        Build("island");
        Touch(Water, "OnTriggerEnter", Player);
        // Without a bucket, 11 seconds in the water gather nothing.
        Run(11);
        Touch(Water, "OnTriggerExit", Player);
        Assert.Equal(0, CountOf(TypeItem.BadWater));

        Give(TypeItem.Bucket, 1);
        EquipSecondary(TypeItem.Bucket);
        Touch(Water, "OnTriggerEnter", Player);
        Run(3);
        // Three seconds with the bucket are expected to fill a little more than a quarter; leaving
        // resets the fill to 0.
        Assert.True(Equip.waterGather.fillAmount > 0.25f);
        Touch(Water, "OnTriggerExit", Player);
        Assert.Equal(0, Equip.waterGather.fillAmount);
        Touch(Water, "OnTriggerEnter", Player);
        // Entering again is expected to set the fill to 1/35 at once.
        Assert.Equal(1 / 35f, Equip.waterGather.fillAmount);
        Run(10);
        // Gathering finishes between 10 and 10.6 seconds, adds 5 BadWater and uses up the bucket.
        Assert.Equal(0, CountOf(TypeItem.BadWater));
        Run(0.6f);
        Assert.Equal(5, CountOf(TypeItem.BadWater));
        Assert.Equal(PlayerEquipSystemBark.SecondaryItems.zero, Equip.secondaryItemType);
        Assert.True(Equip.secondaryItemEquiped == null);
    }

    [Fact]
    public void TheHeadUnderWaterDrownsThePlayerUnlessItComesUpInTime()
    {
        Build("island");
        var head = GameObject.FindGameObjectWithTag("head");
        var position = Water.GetComponent<Position>();
        EquipSecondary(TypeItem.Torch);
        // The head entering the water shows the underwater image and the slider and puts out the
        // torch.
        Touch(Water, "OnTriggerEnter", head);
        Assert.True(position.underwaterImage.activeSelf);
        Assert.True(position.slider.gameObject.activeSelf);
        Assert.True(Equip.secondaryItemEquiped == null);
        Run(3);
        Assert.Equal(79, Stats.curWarmLevel, 3);
        Assert.True(position.slider.value < 0.85f);
        Touch(Water, "OnTriggerExit", head);
        Assert.False(position.underwaterImage.activeSelf);
        // After the head has come up, 16 seconds pass and health is unchanged.
        Run(16);
        Assert.Equal(100, Stats.health);

        Touch(Water, "OnTriggerEnter", head);
        // Only the head coming up ends the countdown, not the body leaving below the trigger.
        Player.transform.position = new Vector3(14, 1, 5);
        Touch(Water, "OnTriggerExit", Player);
        Run(14.5f);
        Assert.Equal(100, Stats.health);
        // Health is still 100 at 14.5 seconds and -900 one second later, so drowning comes between
        // those two times.
        Run(1);
        Assert.Equal(-900, Stats.health);
    }

    [Fact]
    public void SleepStartsTheDayAgainResetsTheStatsAndCutsFood()
    {
        Build("island");
        var sun = GameObject.Find("Sun").transform;
        Run(10);
        // After ten seconds the sun's x angle is about 16; sleeping sets it back to about 10.
        Assert.Equal(16, sun.eulerAngles.x, 1);
        Stats.curWarmLevel = 20;
        Stats.curEat = 40;
        Equip.Sleep();
        Assert.Equal(10, sun.eulerAngles.x, 1);
        Assert.Equal(100, Stats.curWarmLevel);
        // Warmth is reset to 100, while food drops from 40 to 33.
        Assert.Equal(33, Stats.curEat);
        Assert.False(Equip.SleepIcon.activeSelf);
    }
}
