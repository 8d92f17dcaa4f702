/*
 * Plays missions through the same text commands that clicks and touches send, each test starting
 * from the fresh launch that GameTest's constructor makes, and then checks what the GamePlay scene
 * built. Root looks up a scene root object by name, and Find returns the first live component of a
 * type. Run sends its commands in order, so every test loads a mission with
 * MapMenu.LoadMissionInfo before MapMenu.Play. The joystick test wraps the GamePlay scene builder
 * so its canvas changes land after the scene exists and before the first touch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// SingleOrDefault gives null when no root has the name and throws when two roots share it.
    /// </summary>
    static GameObject Root(string name)
    {
        return Host.roots.SingleOrDefault(g => g.name == name);
    }

    [Fact]
    public void PlayStartsTheMissionWithTheEquippedHeroAndTheBrief()
    {
        // Hero 1 is marked as bought so that EquipHero 1 can take it; the mission then spawns
        // _Marry instead of the default _Tommy.
        GameData.BuyItem("hero", 1, 1);
        Run("MapMenu.OpenShop", "ShopManager.EquipHero 1", "MapMenu.LoadMissionInfo 1", "MapMenu.Play");
        Assert.NotNull(Root("_Marry(Clone)"));
        Assert.Null(Root("_Tommy(Clone)"));
        Assert.Equal(UIState.UI_STATE.GAMEPLAY, UIState.Instance.currenState);
        LevelScripts level = Find<LevelScripts>();
        // Mission 1 switches on background 1 only, while mission 2 uses background 0.
        Assert.True(level._background[1].activeSelf);
        Assert.False(level._background[0].activeSelf);

        PausePanel brief = Find<PausePanel>();
        Assert.Equal("Kill 10 zombies", brief.missionText.text);
        // Progress reads as done over total, "0/10" at the start; a mission of the other kind
        // shows an empty string instead.
        Assert.Equal("0/10", brief.missionProgress.text);
        Assert.Equal("ZOMBIES", brief.targetIcon.sprite.name);
        Assert.False(AudioManager.Instance.hellicopter.activeSelf);

        Run("LevelScripts.HelicopterAppear");
        Assert.True(level.helicopter.activeSelf);
        // The helicopter is placed 3 units left of the camera's x and at height 9, and it stays
        // off until HelicopterAppear.
        Assert.Equal(Camera.main.transform.position.x - 3, level.helicopter.transform.position.x);
        Assert.Equal(9, level.helicopter.transform.position.y);
    }

    [Fact]
    public void AMissionOfAnotherKindShowsNoProgress()
    {
        Run("MapMenu.LoadMissionInfo 2", "MapMenu.Play");
        Assert.NotNull(Root("_Tommy(Clone)"));
        Assert.True(Find<LevelScripts>()._background[0].activeSelf);
        PausePanel brief = Find<PausePanel>();
        Assert.Equal("", brief.missionProgress.text);
        Assert.Equal("COINS", brief.targetIcon.sprite.name);
    }

    [Fact]
    public void EveryMissionOfTheDataFileLoadsWithAKnownTargetIcon()
    {
        HashSet<MissionData.MISSION_TYPE> types = new HashSet<MissionData.MISSION_TYPE>();
        // Each mission id from 1 up to the number of map elements is loaded straight from the
        // data, without going through the menus.
        for (int id = 1; id <= Find<MapMenu>().missionElement.Length; id++)
        {
            MissionManager.LoadMissionProgress(id);
            Assert.Equal(id, MissionManager.missionData.missionIndex);
            Assert.NotNull(MisionSprite.Instance.GetMissionIcon(MissionManager.missionData.targetName));
            Assert.True(MissionManager.missionData.missionTotalTarget > 0);
            types.Add(MissionManager.missionData.currentMissionType);
        }
        // Across the whole data file exactly two mission types occur, the kill kind and the kind
        // that shows no progress.
        Assert.Equal(2, types.Count);
    }

    [Theory]
    [InlineData(RenderMode.ScreenSpaceCamera)]
    [InlineData(RenderMode.ScreenSpaceOverlay)]
    public void JoystickTellsTheDirectionOfTheTouchAndNoneWhenLeft(RenderMode mode)
    {
        // On an overlay canvas the joystick's position is its screen point.
        System.Action gamePlay = Host.scenes["GamePlay"];
        // The original builder runs first, so the HUD canvas already exists when its render mode
        // is set; in overlay mode the joystick is moved to (208, 216) so both modes share that
        // screen point.
        Host.scenes["GamePlay"] = () =>
        {
            gamePlay();
            Canvas hud = Root("HUD").GetComponent<Canvas>();
            hud.renderMode = mode;
            if (mode == RenderMode.ScreenSpaceOverlay) hud.transform.Find("Joystick").localPosition = new Vector3(208, 216, 0);
        };
        Run("MapMenu.LoadMissionInfo 1", "MapMenu.Play");
        JoystickController joystick = Find<JoystickController>();
        List<TouchPosition> seen = new List<TouchPosition>();
        joystick.OnTouchJoystick += p => seen.Add(p);

        // The joystick stands at screen point (208, 216).
        Run("touch 208 300");
        // The touch at (208, 300) lies straight above the centre, and it shows the real focus and
        // hides the fake one.
        Assert.True(joystick.realFocus.activeSelf && !joystick.fakeFocus.activeSelf);
        // Offsets from (208, 216): (92, 84) gives RIGHT_UP, (92, 0) gives RIGHT, (0, -116) gives
        // DOWN, (-108, -86) gives LEFT_DOWN and (-108, 0) gives LEFT. Distinct keeps first-seen
        // order, so repeated events from one touch don't matter but the order does.
        Run("touch 300 300", "touch 300 216", "touch 208 100", "touch 100 130", "touch 100 216");
        Assert.Equal(new[] { TouchPosition.UP, TouchPosition.RIGHT_UP, TouchPosition.RIGHT, TouchPosition.DOWN, TouchPosition.LEFT_DOWN, TouchPosition.LEFT },
            seen.Distinct());

        // A touch with no point is a release, which reports NONE last and hides the real focus.
        Run("touch");
        Assert.Equal(TouchPosition.NONE, seen.Last());
        Assert.False(joystick.realFocus.activeSelf);
    }

    [Fact]
    public void HiddenHeroReturnsItsMovedPartsToTheirPose()
    {
        Run("MapMenu.LoadMissionInfo 1", "MapMenu.Play");
        GameObject hero = Root("_Tommy(Clone)");
        Transform head = hero.transform.Find("Head");
        // The head is moved and turned off its pose before the hero is hidden.
        head.localPosition = new Vector3(2, 3, 0);
        head.localEulerAngles = new Vector3(0, 0, 45);

        // Deactivating the hero puts the head back at local (0, 0.5) with no rotation and leaves
        // the Animator enabled.
        hero.SetActive(false);
        Assert.Equal(0.5f, head.localPosition.y);
        Assert.Equal(0, head.localPosition.x);
        Assert.Equal(0, head.localEulerAngles.z);
        Assert.True(hero.GetComponent<Animator>().enabled);
    }
}
