using System;
using System.IO;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in, the notification centre and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs on the start's scene, loaded afresh on empty PlayerPrefs, with the output captured.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this writer holds only the current test's
    /// console text.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    private GameScene scene;

    public JobTests()
    {
        Console.SetOut(output);
        // Clearing before the load makes the scene see a first start; the first test relies on
        // this to find ST_FirstGame set to 1 and the player info "0|1|0".
        PlayerPrefs.DeleteAll();
        Restart();
    }

    private void Restart()
    {
        // Unloading first keeps the previous scene's objects from lingering; the frame after Load
        // lets start-up logic run, such as writing defaults.
        EngineLoop.Unload();
        scene = GameScene.Load();
        EngineLoop.Frame();
    }

    private void Toggle(int hero)
    {
        Toggle toggle = scene.Characters.CharacterItems[hero];
        // The view's handler is then called directly, so the outcome doesn't depend on the toggle
        // raising its own change event.
        toggle.isOn = true;
        scene.Characters.OnToggleValueChanged(toggle);
    }

    /// <summary>
    /// A hero counts as locked while its CharacterItem's LockImg is active.
    /// </summary>
    private bool Locked(int hero) => scene.Characters.CharacterItems[hero].GetComponent<CharacterItem>().LockImg.activeSelf;

    [Fact]
    public void FirstStartWritesDefaultsAndEveryAssignmentSavesAndPosts()
    {
        Assert.Equal(1, PlayerPrefs.GetInt(Common.ST_FirstGame, 0));
        Assert.Equal("0|1|0", PlayerPrefs.GetString(Common.ST_PlayerInfo));
        Assert.True(UnitZ.dataManager.AudioOn);
        int posts = 0;
        // The observer is registered after start-up, so only the assignment below is counted.
        NotificationCenter.GetInstance().RegisterObserver("UpdateCoin", e => posts++);
        PlayerInfo info = UnitZ.dataManager.playerInfo;
        info.Coins = 7;
        // The changed copy is assigned back; the test expects this setter to save "7|1|0" and post
        // UpdateCoin exactly once.
        UnitZ.dataManager.playerInfo = info;
        Assert.Equal("7|1|0", PlayerPrefs.GetString(Common.ST_PlayerInfo));
        Assert.Equal(1, posts);
    }

    [Fact]
    public void LaterStartLoadsSavedInfoWithoutSavingOrPosting()
    {
        PlayerPrefs.SetString(Common.ST_PlayerInfo, "120|3|45");
        // Restart isn't used because the observer must be in place before the first frame, where
        // start-up loading happens.
        EngineLoop.Unload();
        scene = GameScene.Load();
        int posts = 0;
        NotificationCenter.GetInstance().RegisterObserver("UpdateCoin", e => posts++);
        EngineLoop.Frame();
        Assert.Equal(new[] { 120, 3, 45 }, new[] { UnitZ.dataManager.playerInfo.Coins, UnitZ.dataManager.playerInfo.Grade, UnitZ.dataManager.playerInfo.Exp });
        // Zero posts shows that loading saved info at start neither re-saves nor notifies.
        Assert.Equal(0, posts);
    }

    [Fact]
    public void MusicPlaysWhenSoundIsOnAndSoundOffMutesAndStaysOff()
    {
        Assert.True(scene.Music.isPlaying);
        UnitZ.dataManager.AudioOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt(Common.ST_AudioOn, 1));
        Assert.True(scene.Music.mute);
        // After the restart, the saved ST_AudioOn of 0 leaves the music stopped and muted.
        Restart();
        Assert.False(scene.Music.isPlaying);
        Assert.True(scene.Music.mute);
    }

    [Fact]
    public void BannerIsAskedForAPlaceAndNotForLocationNone()
    {
        Assert.Contains("Ad bridge: banner SelectCharacterBack shown", output.ToString());
        // Clearing the builder empties the captured output, so the next assertions see only text
        // written after this point.
        output.GetStringBuilder().Clear();
        scene.Home.gameObject.SetActive(true);
        // Activating Home without a location, the None case in the test name, writes nothing to
        // the ad bridge.
        Assert.DoesNotContain("Ad bridge", output.ToString());
        scene.Home.gameObject.SetActive(false);
        UnitZ.gameManager.Location = BannerLocation.SelectCharacterBack;
        scene.Home.gameObject.SetActive(true);
        Assert.Contains("Ad bridge: banner SelectCharacterBack shown", output.ToString());
    }

    [Fact]
    public void HomePageWithoutHeroShowsNoRolePanelAndExitQuits()
    {
        scene.Home.gameObject.SetActive(true);
        Assert.True(scene.Home.NoRolePanel.activeSelf);
        Assert.False(scene.Home.ButtonGroup.activeSelf || scene.Home.AvatarInfo.activeSelf || scene.Home.NameLabel.gameObject.activeSelf);
        Assert.Equal("0", scene.Home.CoinLabel.text);
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        scene.Home.ExitGame();
        // Application.quitting is static, so the handler is removed to keep it out of later tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void CreateViewCreatesTheTypedHeroThatTheHomePageShows()
    {
        scene.Characters.gameObject.SetActive(true);
        Assert.Equal("创建角色", scene.Characters.TitleLabel.text);
        Assert.True(scene.Characters.CharacterItems[0].isOn);
        // The default name is "Player_" and a three- or four-digit number with no leading zero,
        // e.g. Player_123 or Player_4567.
        Assert.Matches("^Player_[1-9][0-9]{2,3}$", scene.Characters.NameInputField.text);
        Assert.True(scene.Characters.Buttons[0].gameObject.activeSelf);
        scene.Characters.NameInputField.text = "";
        // With the field emptied, this button fills it with a fresh name in the same pattern.
        scene.Characters.OnButtonClickedHandler("ShaiZi");
        Assert.Matches("^Player_[1-9][0-9]{2,3}$", scene.Characters.NameInputField.text);
        scene.Characters.NameInputField.text = "Ann";
        scene.Characters.OnButtonClickedHandler("Create");
        CharacterSaveData hero = Assert.Single(UnitZ.playerSave.LoadAllCharacters());
        Assert.Equal((0, "Ann"), (hero.CharacterIndex, hero.PlayerName));
        scene.Characters.gameObject.SetActive(false);
        scene.Home.gameObject.SetActive(true);
        Assert.False(scene.Home.NoRolePanel.activeSelf);
        // Coins "0" and grade "1" come from the default player info "0|1|0" written at first
        // start.
        Assert.Equal(new[] { "Ann", "0", "1", "Knight", "Forest" }, new[] { scene.Home.NameLabel.text, scene.Home.CoinLabel.text,
            scene.Home.GradeLabel.text, scene.Home.TypeLabel.text, scene.Home.LevelNameLabel.text });
        Assert.Equal("Knight avatar", scene.Home.CharacterShortcut.sprite.texture.name);
    }

    [Fact]
    public void SelectViewSelectsASavedHeroForTheHomePageAndIgnoresOthers()
    {
        UnitZ.playerSave.SaveCharacter(new CharacterSaveData { CharacterIndex = 0, PlayerName = "Ann" });
        UnitZ.playerSave.SaveCharacter(new CharacterSaveData { CharacterIndex = 1, PlayerName = "Bob" });
        // A character-state string is stored before the restart so both saved heroes load
        // alongside it.
        PlayerPrefs.SetString(Common.ST_CharacterState, "001");
        Restart();
        scene.Home.gameObject.SetActive(true);
        Assert.Equal("Ann", scene.Home.NameLabel.text);
        scene.Characters.gameObject.SetActive(true);
        Assert.Equal("选择角色", scene.Characters.TitleLabel.text);
        Assert.False(scene.Characters.NameInputField.enabled);
        Assert.True(scene.Characters.Buttons[1].gameObject.activeSelf);
        Toggle(1);
        scene.Characters.OnButtonClickedHandler("Select");
        Assert.Equal(new[] { "Bob", "Archer" }, new[] { scene.Home.NameLabel.text, scene.Home.TypeLabel.text });
        // Hero 2 has no saved data, so selecting it changes nothing; the restart then shows Bob is
        // still the saved choice.
        Toggle(2);
        scene.Characters.OnButtonClickedHandler("Select");
        Restart();
        Assert.Equal("Bob", UnitZ.characterManager.SelectedCharacter.PlayerName);
    }

    [Fact]
    public void SelectViewFindsSavedHeroesByPresetNotByPlaceInTheList()
    {
        UnitZ.playerSave.SaveCharacter(new CharacterSaveData { CharacterIndex = 1, PlayerName = "Bob" });
        // Bob is saved first, so list order and preset index disagree; the view must still place
        // Ann under toggle 0 by her CharacterIndex.
        UnitZ.playerSave.SaveCharacter(new CharacterSaveData { CharacterIndex = 0, PlayerName = "Ann" });
        PlayerPrefs.SetString(Common.ST_CharacterState, "000");
        Restart();
        scene.Characters.gameObject.SetActive(true);
        Assert.True(scene.Characters.CharacterItems[1].isOn);
        Assert.Equal("Archer", scene.Characters.TypeLabel.text);
        Toggle(0);
        Assert.True(scene.Characters.Buttons[1].gameObject.activeSelf);
        scene.Characters.OnButtonClickedHandler("Select");
        Assert.Equal("Ann", UnitZ.characterManager.SelectedCharacter.PlayerName);
    }

    [Fact]
    public void UnLockSetsCoinsClearsOnlyThatLockAndStaysUnlocked()
    {
        scene.Characters.gameObject.SetActive(true);
        // On a fresh start, heroes 1 and 2 are locked.
        Assert.True(Locked(1) && Locked(2));
        Toggle(1);
        Assert.True(scene.Characters.PriceLabel.transform.parent.gameObject.activeSelf);
        Assert.Equal("500", scene.Characters.PriceLabel.text);
        // For a locked hero the price panel and unlock button show and the name field is hidden.
        Assert.False(scene.Characters.NameInputField.gameObject.activeSelf);
        Assert.True(scene.Characters.Buttons[2].gameObject.activeSelf);
        scene.Characters.OnButtonClickedHandler("UnLock");
        Assert.Equal("9999999", scene.Characters.CoinLabel.text);
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        // Once unlocked, the create button and the name field return.
        Assert.True(scene.Characters.Buttons[0].gameObject.activeSelf && scene.Characters.NameInputField.gameObject.activeSelf);
        Assert.True(scene.MessageBox.gameObject.activeSelf);
        Assert.Equal("角色解锁成功!", scene.MessageBox.Label.text);
        // The message box stays open through 96 more frames and closes on the 97th.
        for (int i = 0; i < 96; i++)
            EngineLoop.Frame();
        Assert.True(scene.MessageBox.gameObject.activeSelf);
        EngineLoop.Frame();
        Assert.False(scene.MessageBox.gameObject.activeSelf);
        Restart();
        // After a restart only hero 2 is still locked, so the unlock was saved.
        Assert.Equal(new[] { false, false, true }, UnitZ.characterManager.CharacterIsLocked);
    }

    [Fact]
    public void CrateLightGoesOffOnceItsSmokeStops()
    {
        // An extra frame lets the light come on before it is checked; one frame after the smoke
        // stops, it is off.
        EngineLoop.Frame();
        Assert.True(scene.Light.enabled);
        scene.Smoke.Stop();
        EngineLoop.Frame();
        Assert.False(scene.Light.enabled);
    }

    [Fact]
    public void GizmoIsDrawnSolidOrWire()
    {
        scene.Gizmo.ShowSolid = true;
        // SendMessage calls OnDrawGizmos by name, once per mode; the assertion needs the solid
        // line followed directly by the wire line.
        scene.Gizmo.gameObject.SendMessage("OnDrawGizmos");
        scene.Gizmo.ShowSolid = false;
        scene.Gizmo.gameObject.SendMessage("OnDrawGizmos");
        Assert.Contains("solid cube at (2, 0.5, 3) size (1, 1, 1)\nGizmos: wire cube at (2, 0.5, 3) size (1, 1, 1)", output.ToString());
    }

    [Fact]
    public void WithInSightStoresATargetInViewAndFailsOutsideItWhileSleepAndEatSucceed()
    {
        scene.Target.transform.position = new Vector3(1, 0, 5);
        // Each task is awakened before any OnUpdate call.
        foreach (Task task in scene.Tasks)
            task.OnAwake();
        Assert.Equal(TaskStatus.Success, scene.Sight.OnUpdate());
        // On success the sight task stores the seen transform in its shared target variable.
        Assert.Same(scene.Target.transform, scene.Sight.target.Value);
        scene.Target.transform.position = new Vector3(5, 0, 1);
        // Moving the target to (5, 0, 1) puts it outside the view, so the same task now fails.
        Assert.Equal(TaskStatus.Failure, scene.Sight.OnUpdate());
        Assert.Equal(TaskStatus.Success, scene.Tasks[1].OnUpdate());
        Assert.Equal(TaskStatus.Success, scene.Tasks[2].OnUpdate());
        Assert.Contains("eat: apple", output.ToString());
    }

    [Fact]
    public void EachTweenWaitEndsAtItsMomentAndNotBefore()
    {
        Tween tween = new Tween(1, 2);
        CustomYieldInstruction start = new DOTweenCYInstruction.WaitForStart(tween), half = new DOTweenCYInstruction.WaitForPosition(tween, 0.5f),
            loop = new DOTweenCYInstruction.WaitForElapsedLoops(tween, 1), complete = new DOTweenCYInstruction.WaitForCompletion(tween),
            rewind = new DOTweenCYInstruction.WaitForRewind(tween), kill = new DOTweenCYInstruction.WaitForKill(tween);
        // A letter is present while that instruction's MoveNext returns true, which means it is
        // still waiting.
        Func<string> waiting = () => string.Concat(start.MoveNext() ? "s" : "", half.MoveNext() ? "h" : "", loop.MoveNext() ? "l" : "",
            complete.MoveNext() ? "c" : "", rewind.MoveNext() ? "r" : "", kill.MoveNext() ? "k" : "");
        Assert.Equal("shlcrk", waiting());
        // The first 0.25 ends the start wait; at 0.5 in total the position wait ends, at 1.25 the
        // loop wait and at 2.0 completion.
        tween.Update(0.25f);
        Assert.Equal("hlcrk", waiting());
        tween.Update(0.25f);
        Assert.Equal("lcrk", waiting());
        tween.Update(0.75f);
        Assert.Equal("crk", waiting());
        tween.Update(0.75f);
        Assert.Equal("rk", waiting());
        tween.Rewind();
        // Rewinding ends only the rewind wait; the kill wait lasts until Kill, after which nothing
        // waits.
        Assert.False(rewind.MoveNext());
        Assert.True(kill.MoveNext());
        tween.Kill();
        Assert.Equal("", waiting());
    }

    [Fact]
    public void RemovedObserverIsNoLongerCalled()
    {
        int calls = 0;
        // The same delegate instance is passed to register and remove, so removal can match it;
        // one call proves the second post went unheard.
        System.Action<NotifyEvent> handler = e => calls++;
        NotificationCenter.GetInstance().RegisterObserver("Test", handler);
        NotificationCenter.GetInstance().PostNotification(new NotifyEvent("Test", this));
        NotificationCenter.GetInstance().RemoveObserver("Test", handler);
        NotificationCenter.GetInstance().PostNotification(new NotifyEvent("Test", this));
        Assert.Equal(1, calls);
    }
}
