/*
 * Base for the test classes: it builds a scene with PlayerPrefs cleared, moves the engine on in
 * fixed frames, captures console output, finds the player's components, and gives or equips items
 * the way the inventory does. Items are named by TypeItem, whose inventory id is the enum value
 * plus one. Tests run one at a time, because they share the static scene, PlayerPrefs and Console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new scene, built as the example builds it, with PlayerPrefs cleared.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// Each frame moves time on by 0.02 seconds.
    /// </summary>
    protected const float Step = 0.02f;

    protected static void Build(string scene)
    {
        PlayerPrefs.DeleteAll();
        Scenes.Build(scene);
        // One frame, so start-up scripts have run before the test reads the scene.
        Engine.Frame(Step);
    }

    protected static void Run(float seconds)
    {
        // Rounding instead of truncating keeps float error from losing a frame: 0.1f / 0.02f gives
        // 5 frames, and 2.5 gives 125.
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            Engine.Frame(Step);
        }
    }

    protected static string Logged(Action action)
    {
        // Console output goes to a StringWriter and is restored in finally, so an action that
        // throws still leaves the console as it was.
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
        }
        return log.ToString();
    }

    /// <summary>
    /// Looked up on each use, because every test rebuilds the scene.
    /// </summary>
    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static PlayerEquipSystemBark Equip => Player.GetComponent<PlayerEquipSystemBark>();
    protected static InventoryDB Inventory => Player.GetComponent<InventoryDB>();
    protected static PlayerStats Stats => Player.GetComponent<PlayerStats>();
    protected static PlayerAttack Attack => Player.GetComponent<PlayerAttack>();

    protected static int CountOf(TypeItem type) => Inventory.dts.countOf((int)type + 1);

    protected static void Give(TypeItem type, int count, int durability = 0)
    {
        Inventory.addItem(new ContentOfInventory { id = (int)type + 1, name = type.ToString(), count = count, durability = durability });
    }

    // As the inventory does: the chosen row becomes tempItem, then it is equipped.
    protected static void EquipSecondary(TypeItem type)
    {
        Inventory.tempItem = new ContentOfInventory { id = (int)type + 1, name = type.ToString(), count = 1 };
        // Any type other than Torch is equipped as a Bucket.
        Equip.equipSecondaryItem(type == TypeItem.Torch ? PlayerEquipSystemBark.SecondaryItems.Torch : PlayerEquipSystemBark.SecondaryItems.Bucket);
    }

    protected static void Touch(GameObject trigger, string message, GameObject other)
    {
        // The other object's Collider is passed as the message argument, matching the parameter of
        // a trigger callback.
        trigger.SendMessage(message, other.GetComponent<Collider>());
    }
}
