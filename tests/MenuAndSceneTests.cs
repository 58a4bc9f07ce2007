/*
 * Tests menu-scene scripts and island behaviour that is not about inventory or building: the
 * scrolling menu camera, quitting, language switching, nav obstacles that follow visibility, lion
 * models, spinning items, pause, sounds, the cave, a deactivator and the MySingletonClass lookup.
 * Each test builds its scene, drives it frame by frame with Run and reads back component state.
 * Where a script reports a missing reference, Logged captures what it prints.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuAndSceneTests : SceneTest
{
    [Fact]
    public void MenuCameraMovesWrapsPast110AndTakesTheSlidersSpeed()
    {
        Build("menu");
        var camera = Camera.main.GetComponent<CameraScroll>();
        float x = camera.transform.position.x;
        Run(1);
        // One second is 50 frames; at the default speed the camera is expected to move 0.5 along
        // x.
        Assert.Equal(x + 0.5f, camera.transform.position.x, 3);
        // 109.995 plus one frame at 0.5 per second (0.01) goes past 110, so the camera is expected
        // to wrap back to x 0 and keep its y and z.
        camera.transform.position = new Vector3(109.995f, 20, -10);
        Run(0.02f);
        Assert.Equal(new Vector3(0, 20, -10).ToString(), camera.transform.position.ToString());
        // Setting the slider's value calls its onValueChanged listeners, which is how moveSpeed
        // becomes 3.
        GameObject.Find("SpeedSlider").GetComponent<Slider>().value = 3;
        Assert.Equal(3, camera.moveSpeed);
    }

    [Fact]
    public void QuitEndsTheFrames()
    {
        Build("menu");
        GameObject.Find("QuitButton").GetComponent<QuitBark>().quitApp();
        float time = Time.time;
        // After quitApp, the next Frame is expected to return false and leave Time.time where it
        // was.
        Assert.False(Engine.Frame(Step));
        Assert.Equal(time, Time.time);
    }

    [Fact]
    public void LanguageShowsTheSpriteOrTheText()
    {
        Build("menu");
        var play = GameObject.Find("PlayButton");
        play.GetComponent<ResourceLanguageBark>().changeLanguage(ResourceLanguageBark.listOfLanguage.English);
        // The play button changes its sprite, while the title changes its Text.
        Assert.Equal("PlayEng", play.GetComponent<Image>().sprite.name);
        var title = GameObject.Find("Title");
        title.GetComponent<ResourceLanguageBark>().changeLanguage(ResourceLanguageBark.listOfLanguage.Russian);
        Assert.Equal("Остров", title.GetComponent<Text>().text);
        title.GetComponent<ResourceLanguageBark>().changeLanguage(ResourceLanguageBark.listOfLanguage.English);
        Assert.Equal("Island", title.GetComponent<Text>().text);
    }

    [Fact]
    public void ObstaclesFollowVisibility()
    {
        Build("island");
        var tree = GameObject.Find("Tree(Clone)");
        var obstacle = tree.GetComponentInChildren<NavMeshObstacle>();
        var trunk = tree.GetComponentInChildren<Renderer>();
        // isVisible is set by hand here; one frame lets TreesVisibility follow it.
        trunk.isVisible = false;
        Run(Step);
        Assert.False(obstacle.enabled);
        trunk.isVisible = true;
        Run(Step);
        Assert.True(obstacle.enabled);
        // Off screen at its start, the obstacle starts off; without an obstacle the script goes.
        var hidden = Object.Instantiate(Resources.Load("Prefabs/Tree") as GameObject);
        hidden.transform.GetChild(0).GetComponent<Renderer>().isVisible = false;
        var bare = new GameObject("Bare");
        bare.AddComponent<Renderer>();
        bare.AddComponent<TreesVisibility>();
        Run(0.02f);
        Assert.False(hidden.GetComponentInChildren<NavMeshObstacle>().enabled);
        Assert.Null(bare.GetComponent<TreesVisibility>());
    }

    [Fact]
    public void EachLionHidesOneOfItsTwoModels()
    {
        Build("island");
        var lions = GameObject.Find("Creeps").transform;
        // Stops the loop below from passing when there are no lions.
        Assert.True(lions.childCount > 0);
        for (int i = 0; i < lions.childCount; i++)
        {
            var models = lions.GetChild(i).GetComponent<LionOrLioness>().lion;
            // Exclusive or: exactly one of the two models is active.
            Assert.True(models[0].activeSelf ^ models[1].activeSelf);
        }
    }

    [Fact]
    public void DroppedItemsSpinAndEquippedOnesStayStill()
    {
        Build("island");
        var log = GameObject.Find("Log");
        Equip.equipWeapon(1);
        var axe = Equip.weaponEquiped.transform;
        var axeRotation = axe.rotation;
        Run(1);
        // Dropped items are expected to rotate during the second, while the equipped axe keeps its
        // rotation.
        Assert.NotEqual(Quaternion.identity.ToString(), log.transform.rotation.ToString());
        Assert.Equal(axeRotation.ToString(), axe.rotation.ToString());
    }

    [Fact]
    public void PauseFreezesScaledTimeAndAMissingPanelIsReported()
    {
        Build("island");
        var pause = GameObject.Find("PauseController").GetComponent<PauseScriptBark>();
        EquipSecondary(TypeItem.Torch);
        var torch = Equip.secondaryItemEquiped.GetComponent<DB_Item>();
        pause.pauseUnPause();
        Assert.True(pause.pauseMenuPanel.activeSelf);
        // Pausing sets timeScale to 0, and the torch is expected to lose nothing during Run(3)
        // until unpaused.
        Assert.Equal(0, Time.timeScale);
        int durability = torch.durability;
        Run(3);
        Assert.Equal(durability, torch.durability);
        pause.pauseUnPause();
        Assert.False(pause.pauseMenuPanel.activeSelf);
        Run(3);
        Assert.True(torch.durability < durability);
        // A PauseScriptBark with no panel is expected to log its message on the next frame.
        new GameObject("NoPanel").AddComponent<PauseScriptBark>();
        Assert.Contains("Не задана панель меню паузы", Logged(() => Run(0.02f)));
    }

    [Fact]
    public void SoundsReplayAfterTheirDelayAndTheCaveStopsTheAmbientSound()
    {
        Build("island");
        var birds = GameObject.Find("Birds").GetComponent<AudioSource>();
        Assert.True(birds.isPlaying);
        // The birds stop by 3.5 seconds and are expected to play again by 5.1.
        Run(3.5f);
        Assert.False(birds.isPlaying);
        Run(1.6f);
        Assert.True(birds.isPlaying);
        var cave = GameObject.Find("CaveEntrance");
        Touch(cave, "OnTriggerEnter", Player);
        Assert.False(GameObject.Find("Ambient").GetComponent<AudioSource>().isPlaying);
        // Entering a second time switches isInCave back to false.
        Touch(cave, "OnTriggerEnter", Player);
        Assert.False(cave.GetComponent<PlayCaveSound>().isInCave);
    }

    [Fact]
    public void DeactAndTheSingleton()
    {
        Build("island");
        var saveUI = GameObject.FindObjectOfType<SaveController>().saveUI;
        saveUI.SetActive(true);
        // Deact is expected to switch off the object it sits on.
        saveUI.GetComponent<SimpleDeactivate>().Deact();
        Assert.False(saveUI.activeSelf);
        Assert.Same(GameObject.Find("GameManager").GetComponent<MySingletonClass>(), MySingletonClass.Instance);
        // With GameManager gone, reading Instance is expected to log the error and give null.
        Object.Destroy(GameObject.Find("GameManager"));
        MySingletonClass instance = null;
        Assert.Contains("An instance of MySingletonClass is needed in the scene, but there is none.", Logged(() => instance = MySingletonClass.Instance));
        Assert.True(instance == null);
    }
}
