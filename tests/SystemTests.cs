/*
 * These tests drive the game through script steps passed to Run (clicks, keys, frame counts,
 * waits, screen sizes, pause, resume, quit and relaunch), then read scene state with Host.Find,
 * IsActive and Text, and read recorded calls on Engine, AudioListener, NativeNotification and
 * GoogleGPGS. Within each test the steps build on one another, so each assertion depends on every
 * Run before it.
 */
using System.Linq;
using Enums;
using UnityEngine;
using Xunit;

// Jobs J17-J21, J23 and J24: back key, orientation, sound and effects, reminders, Google Play, moving parts, number check.
public class SystemTests : GameTest
{
    // J17
    [Fact]
    public void BackKeyDismissesHintClosesTopScreenAndQuitsWhenNothingIsOpen()
    {
        // After opening Investors and one escape, the Investors02 hint is expected to be up; the
        // next escape must remove only the hint and leave Investors open.
        Run("click OpenInvestors", "key escape");
        Assert.True(UITutorialMgr.Instance.IsShowingTutorial(TutorialType.TutorialXX_Investors02));
        Run("key escape");
        Assert.False(UITutorialMgr.Instance.IsShowingTutorial(TutorialType.TutorialXX_Investors02));
        Assert.True(IsActive("Investors"));

        // Restart puts a popup over Investors, so each escape closes one layer: first the popup,
        // then Investors, leaving Main.
        Run("click Restart", "key escape");
        Assert.False(IsActive("Popup"));
        Assert.True(IsActive("Investors"));
        Run("key escape");
        Assert.False(IsActive("Investors"));
        Assert.True(IsActive("Main"));

        Run("click OpenStore", "click StoreMoreGold", "key escape");
        Assert.False(IsActive("GoldPacks"));
        Assert.True(IsActive("Store"));
        Run("key escape");
        Assert.True(IsActive("Main"));
        // HasQuit must still be false while Main is the only screen; only the escape after this
        // one may quit.
        Assert.False(Engine.HasQuit);

        Run("key escape");
        Assert.True(Engine.HasQuit);
    }

    // J18
    [Fact]
    public void PortraitSwitchesLayoutsAndShowsTheMenuButtonWhoseMenuOpensScreens()
    {
        Earn(10);
        Run("click Start0", "frames 20", "click LevelUp0", "click Start0", "frames 20");
        Transform header = Host.Find("Header").transform;

        // 720 by 1280 is taller than wide, so this is portrait; one frame lets the layout react
        // before the scale, anchor and menu checks.
        Run("screen 720 1280", "frames 1");
        Assert.True(IsActive("BgPortrait") && !IsActive("BgLandscape"));
        Assert.Equal(0.8f, header.localScale.x);
        Assert.Equal(-60, Host.Find("Cash").GetComponent<UILabel>().topAnchor.absolute);
        Assert.True(IsActive("PortraitMenu") && !IsActive("MenuButtons"));
        Run("click PortraitMenu", "click MenuUpgrades");
        Assert.True(IsActive("Upgrades") && !IsActive("MenuPortrait"));
        Run("key escape");
        Assert.True(IsActive("MenuPortrait"));

        // ExtraRow joins Items only after startup, so its expected x of 840 shows the landscape
        // layout places children present at switch time.
        Transform extra = new GameObject("ExtraRow").transform;
        extra.parent = Host.Find("Items").transform;
        Run("screen 1280 720", "frames 1");
        Assert.True(IsActive("BgLandscape") && !IsActive("BgPortrait"));
        Assert.Equal(1f, header.localScale.x);
        Assert.Equal(-10, Host.Find("Cash").GetComponent<UILabel>().topAnchor.absolute);
        Assert.True(IsActive("MenuButtons") && !IsActive("PortraitMenu") && !IsActive("MenuPortrait"));
        Assert.Equal(new Vector3(840, 0, 0), extra.localPosition);   // a row added after Awake is laid out too

        // A screen turned while hidden shows the variant of the new orientation when it comes back.
        Run("click OpenStore", "screen 720 1280", "frames 1", "click CloseStore");
        Assert.True(IsActive("BgPortrait") && !IsActive("BgLandscape"));
    }

    // J19
    [Fact]
    public void SoundToggleIsKeptAcrossRelaunchAndClicksSpawnEffectsAndSounds()
    {
        // The toggle drives AudioListener.volume between 0 and 1, and each relaunch checks that
        // both the volume and the SoundOn/SoundOff icon come back as left.
        Run("click Sound");
        Assert.Equal(0, AudioListener.volume);
        Run("relaunch");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(IsActive("SoundOff") && !IsActive("SoundOn"));
        Run("click Sound", "relaunch");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(IsActive("SoundOn") && !IsActive("SoundOff"));

        AudioSource audio = Host.Find("SfxMgr").GetComponent<AudioSource>();
        // One Start0 click is expected to give one Sparks sound, one effect under FxMgr and one
        // coin whose upward force lies in 200 to 400.
        Run("click Start0");
        Assert.Equal(1, audio.playCount);
        Assert.Equal("Sparks", audio.lastClip.name);
        Assert.Equal(1, Host.Find("FxMgr").transform.childCount);
        Transform coins = Host.Find("PhysicsParticles").transform;
        Assert.Equal(1, coins.childCount);
        Assert.InRange(coins.GetChild(0).GetComponent<Rigidbody>().force.y, 200, 400);

        Earn(10);
        Run("frames 1", "click LevelUp0");
        // playCount goes from 1 to 3, so the LevelUp0 click adds two plays.
        Assert.Equal(3, audio.playCount);
        Assert.NotNull(Host.Find("FxBills(Clone)"));
        // After 1.1 seconds FxMgr must have no children left, so the effects are gone by then.
        Run("wait 1.1");
        Assert.Equal(0, Host.Find("FxMgr").transform.childCount);
    }

    // J20: each reminder under its own id.
    [Fact]
    public void BackgroundOrCloseSchedulesFiveRemindersAndComingBackCancelsThem()
    {
        Run("pause");
        // Pause schedules one reminder per NotificationId value, in enum order, with delays of 8
        // hours, 48 hours, then 7, 15 and 30 days; for example 8 * 3600 is 28800 seconds.
        Assert.Equal(new[] { 8 * 3600L, 48 * 3600L, 7 * 86400L, 15 * 86400L, 30 * 86400L },
            System.Enum.GetValues(typeof(NotificationId)).Cast<int>().Select(id => NativeNotification.Scheduled[id].delaySeconds));
        Run("resume");
        Assert.Empty(NativeNotification.Scheduled);

        // Quitting schedules all five as well, and relaunch clears them the way resume does.
        Run("quit");
        Assert.Equal(5, NativeNotification.Scheduled.Count);
        Run("relaunch");
        Assert.Empty(NativeNotification.Scheduled);
    }

    // J21
    [Fact]
    public void GooglePlayReceivesTheAchievementsAndScoreTheGameSends()
    {
        GoogleGPGS gpgs = GoogleGPGS.Instance();
        // Ids never incremented count as 0, and every check compares against the baselines read
        // here, so counts already on the shared instance do not affect the result.
        System.Func<string, int> steps = id => gpgs.Increments.TryGetValue(id, out int n) ? n : 0;
        int watch = steps("CgkInY36kssFEAIQAQ"), box = steps("CgkInY36kssFEAIQBA"), hire = steps("CgkInY36kssFEAIQDA"), unlock = steps("CgkInY36kssFEAIQGw");

        Run("click Start0", "frames 20");
        Assert.Equal(watch + 1, steps("CgkInY36kssFEAIQAQ"));
        Earn(1e8);
        Profile.SetBuyMultiplierInt(BuyMultiplier.x10);
        Run("frames 1", "click Buy3", "click LevelUp3");
        // With x10 set, the expected rise of 11 covers Buy3 plus one LevelUp3 click.
        Assert.Equal(box + 11, steps("CgkInY36kssFEAIQBA"));
        Assert.Equal(unlock, steps("CgkInY36kssFEAIQGw"));
        // The unlock count stays flat after one x10 LevelUp3 and rises by one after two more.
        Run("click LevelUp3", "click LevelUp3");
        Assert.Equal(unlock + 1, steps("CgkInY36kssFEAIQGw"));

        Run("wait 11");
        // The score sent is lifetime cash times 100, cut to a long; 1234.56 cash would give
        // 123456.
        Assert.Equal((long)(Profile.GetLifetimeCash() * 100), gpgs.Scores[GooglePlayManager.leaderboardStandardID]);
        Run("click OpenManagers", "click Hire 0");
        Assert.Equal(hire + 1, steps("CgkInY36kssFEAIQDA"));
    }

    // J23
    [Fact]
    public void MovingPartsDoTheirWorkOverFramesWithoutErrors()
    {
        Earn(1e6);
        Run("click OpenManagers", "click Hire 0", "click CloseManagers");
        Profile.SetBuyMultiplierInt(BuyMultiplier.Max);
        // OnClick is sent directly here; BoolScale must be true at once and false one frame later.
        Host.Find("LevelUp0").SendMessage("OnClick");
        Animator icon = Host.Find("Start0").GetComponentInChildren<Animator>();
        Assert.True(icon.GetBool("BoolScale"));
        Run("frames 1");
        Assert.False(icon.GetBool("BoolScale"));

        UITexture tiles = Host.Find("Tiles").GetComponent<UITexture>();
        float uv = tiles.uvRect.x;
        Run("wait 61", "frames 40");
        Assert.True(tiles.uvRect.x < uv, "the fast bar scrolls");
        Assert.Contains(Host.Find("Neon").GetComponentsInChildren<UISprite>(), s => s.color.a >= 0.8f && s.color.a < 1);
        GameObject boss = Host.Find("Boss");
        Assert.NotEqual("blank00", boss.GetComponent<UISprite>().spriteName);
        Assert.InRange(boss.GetComponent<Animator>().speed, 0.8f, 1.2f);
        Assert.NotEqual(1f, boss.GetComponent<Animator>().speed);
        GameObject smoke = Host.Find("Smoke");
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
        // GetParticles returns how many it copied into the buffer, so 1000 means the buffer is
        // full and every particle in it is checked.
        Assert.Equal(1000, smoke.GetComponent<ParticleSystem>().GetParticles(particles));
        Assert.All(particles, p => Assert.Equal(0, p.velocity.z));
        Assert.Equal(3100, smoke.GetComponent<Renderer>().sharedMaterial.renderQueue);

        Run("click OpenStore", "click StoreMoreGold");
        Transform chip = Host.Find("Chip0").transform;
        // The chip is pushed to -500; reopening the gold screen must put it back at y 300 and
        // leave it non-kinematic.
        chip.localPosition = new Vector3(0, -500, 0);
        Run("click CloseGold", "click StoreMoreGold");
        Assert.Equal(300, chip.localPosition.y);
        Assert.False(chip.GetComponent<Rigidbody2D>().isKinematic);

        Run("click CloseGold", "click CloseStore", "click OpenUnlocks", "click Tutorial", "frames 5");
        IItemBase[] cells = Host.Find("UnlocksGrid").GetComponent<UIAchievementGridFiller>().items;
        // Scrolling the view to y 1200 must hide cell 0 and show cell 62 after one frame.
        Host.Find("UnlocksView").transform.localPosition = new Vector3(0, 1200, 0);
        Run("frames 1");
        Assert.False(cells[0].gameObject.activeSelf);
        Assert.True(cells[62].gameObject.activeSelf);
        // No error line may have been logged during any step of this test.
        Assert.DoesNotContain(Debug.Lines, line => line.StartsWith("Error: "));
    }

    // J24
    [Fact]
    public void NumberCheckShowsItsNumberFormattedAndKeysChangeIt()
    {
        Assert.Equal("$1", Text("TestDouble"));
        // Each right key multiplies by 5: nine give 5^9 = 1953125, shown as $1.953 million.
        for (int i = 0; i < 9; i++)
            Run("key right");
        Assert.Equal("$1.953 million", Text("TestDouble"));
        Run("key up");
        // Up multiplies by 1.5, giving 2929687.5, shown to three decimals as $2.930 million.
        Assert.Equal("$2.930 million", Text("TestDouble"));
        Run("key left");
        // Left divides by 5, giving 585937.5; below a million the text uses thousands separators.
        Assert.Equal("$585,937.5", Text("TestDouble"));
        for (int i = 0; i < 10; i++)
            Run("key left");
        // Ten lefts from 585937.5 would go below 1, yet the text must read $1 again.
        Assert.Equal("$1", Text("TestDouble"));
    }
}
