/*
 * Exercises the game's scripts in the example scene. Each test sets saved values or fields,
 * delivers contacts with Touch or calls methods directly, advances time in whole frames of 0.1
 * seconds, and then checks labels, saves and active states. The constructor clears the engine's
 * static object and coroutine lists and the save before building a new scene, so no object or
 * coroutine carries between tests. It then runs one frame so every script has had Start. Static
 * state outside those, such as LevelManager's level and world numbers and the logged analytics
 * events, does carry over, so tests that depend on it set it or only check for containment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, in the example's scene run by the stand-in's frame loop, and the rule branches
/// that the jobs rest on. Each test starts from an empty scene and an empty save.
/// </summary>
public class GameTests
{
    readonly Scene s;

    public GameTests()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        s = new Scene();
        Engine.RunFrame(0.1f);
    }

    static void Run(int frames)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.RunFrame(0.1f);
        }
    }

    static void Touch(Component trigger, Collider2D hit)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter2D", hit);
    }

    /// <summary>
    /// A collider on an object tagged shuriken, which breaks spawners and huts in the tests below.
    /// </summary>
    static Collider2D Shuriken()
    {
        return new GameObject("Shuriken") { tag = "shuriken" }.AddComponent<BoxCollider2D>();
    }

    (string, string, string) Entry()
    {
        return (s.dash.texts.CurrNoOfUpgrade.text, s.dash.texts.AbilityCost.text, s.dash.texts.Abilitycooldown.text);
    }

    /// <summary>
    /// Opening the menu runs OnEnable of the panel and its entry; the frame after lets their Start
    /// and Update run.
    /// </summary>
    void OpenMenu()
    {
        s.menu.gameObject.SetActive(true);
        Run(1);
    }

    [Fact]
    public void ShopEntry_ShowsSavedLevelCostAndCooldown()
    {
        PlayerPrefs.SetInt("dashcurrUpgradeNo", 1);
        PlayerPrefs.SetFloat("dashcooldown", 3);
        OpenMenu();
        // Saved level 1 shows as 2, its cost is Cost[1] = 200, and the cooldown is the saved 3.
        Assert.Equal(("2", "200", "3"), Entry());
    }

    [Fact]
    public void Upgrade_SpendsOrbs_RaisesLevel_RefreshesLabels_AndLogs()
    {
        PlayerPrefs.SetInt("orbs", 250);
        PlayerPrefs.SetFloat("dashcooldown", 5);
        OpenMenu();
        s.dash.Upgrade();
        // At level 0 the cost is Cost[0] = 100, so 250 orbs become 150, the level goes to 1, and
        // the cooldown drops from 5 to 4.
        Assert.Equal((150, 1, 4f), (PlayerPrefs.GetInt("orbs"), PlayerPrefs.GetInt("dashcurrUpgradeNo"), PlayerPrefs.GetFloat("dashcooldown")));
        Assert.Equal("150", s.gui.orbtexts[0].text);
        // The event list is never cleared between tests, so only containment is checked.
        Assert.Contains("Upgrade dash / Upgrade_level / status / 1", GoogleAnalyticsV4.instance.events);
        // The entry's labels show the new level only after these 14 frames.
        Run(14);
        Assert.Equal(("2", "200", "4"), Entry());
    }

    [Theory]
    [InlineData(99, 0, "100")]
    [InlineData(1000, 3, "MaxUpgraded")]
    public void Upgrade_IsRefused_WithTooFewOrbs_OrAtMaxLevel(int orbs, int level, string cost)
    {
        // 99 orbs fall one short of the level-0 cost of 100; level 3 equals the cost table's
        // length, so the label reads MaxUpgraded even with 1000 orbs.
        PlayerPrefs.SetInt("orbs", orbs);
        PlayerPrefs.SetInt("dashcurrUpgradeNo", level);
        OpenMenu();
        s.dash.Upgrade();
        Assert.Equal((orbs, level), (PlayerPrefs.GetInt("orbs"), PlayerPrefs.GetInt("dashcurrUpgradeNo")));
        Assert.Equal(cost, s.dash.texts.AbilityCost.text);
    }

    [Theory]
    [InlineData(AbilityUpgrade.AbilityType.Invisibility, "invi", 4, 2.25f, 4f)]
    [InlineData(AbilityUpgrade.AbilityType.shield, "shield", 4, 2f, 4f)]
    [InlineData(AbilityUpgrade.AbilityType.shield, "shield", 5, 2.5f, 5f)]
    public void Upgrade_StepsDurationAndCooldown_ByLevel(AbilityUpgrade.AbilityType type, string ability, int level, float duration, float cooldown)
    {
        s.dash.abilitytype = type;
        // Eight zero costs make every level affordable with the empty save's 0 orbs.
        s.dash.Cost = new int[8];
        PlayerPrefs.SetInt(ability + "currUpgradeNo", level);
        PlayerPrefs.SetFloat(ability + "duration", 2);
        PlayerPrefs.SetFloat(ability + "cooldown", 5);
        OpenMenu();
        s.dash.Upgrade();
        // At level 4, invisibility's duration of 2 becomes 2.25 and the shield's stays 2, and both
        // cooldowns go from 5 to 4; at level 5, the shield's duration becomes 2.5 and its cooldown
        // stays 5.
        Assert.Equal((duration, cooldown), (PlayerPrefs.GetFloat(ability + "duration"), PlayerPrefs.GetFloat(ability + "cooldown")));
    }

    [Fact]
    public void Ads_StartTheNetwork_AndShowAtMostThreshold()
    {
        Assert.Same(s.ads, adsmanager.instance);
        // IsAvailable is true once HeyzapAds.Start has run, which the scene's ads manager has done
        // by now.
        Assert.True(Heyzap.HZIncentivizedAd.IsAvailable());
        for (int call = 0; call < 7; call++)
        {
            s.ads.ShowAds();
        }
        // The threshold starts at 5, as the kill-zone test's survivor rows show, and seven calls
        // leave it at 0, not below.
        Assert.Equal(0f, s.ads.threshold);
    }

    [Fact]
    public void AnimatorEvent_PlaysItsClip_OnEnteringTheState()
    {
        new AnimatorEvent { clip = new AudioClip() }.OnStateEnter(s.dash.anim, new AnimatorStateInfo(), 0);
        // PlayOneShot is what sets isPlaying on the shared source.
        Assert.True(s.gui.OneShotAudioSource.isPlaying);
    }

    [Theory]
    [InlineData(false, true, false)]
    [InlineData(false, false, true)]
    [InlineData(true, true, true)]
    public void KillZone_KillsUnshieldedPlayers_AndDestroyKillsAll(bool destroy, bool shield, bool dies)
    {
        // A shield saves the player, and without one the player dies; destroy kills even a
        // shielded player and also destroys the player object.
        s.killzone.destroy = destroy;
        s.player.shield = shield;
        Touch(s.killzone, s.body);
        Assert.Equal(dies, s.gui.panels.gameoverpanel.activeInHierarchy);
        // The && guards activeInHierarchy, since a destroyed player is false as a bool.
        Assert.Equal(!dies, s.player && s.player.gameObject.activeInHierarchy);
        Assert.Equal(!destroy, (bool)s.player);
        // Each death shows one interstitial, lowering the threshold from 5 to 4.
        Assert.Equal(dies ? 4f : 5f, s.ads.threshold);
    }

    [Fact]
    public void FallingFountain_ColliderIsOffFor08Seconds()
    {
        GameObject fountain = Scene.Obj("Fountain", null);
        Collider2D collider = fountain.AddComponent<BoxCollider2D>();
        fountain.AddComponent<BottomCollider>().isfallingfountain = true;
        fountain.SetActive(true);
        // Seven frames are 0.7 seconds, and the collider is off; two more make 0.9 seconds, past
        // the 0.8-second window, and it is on again.
        Run(7);
        Assert.False(collider.enabled);
        Run(2);
        Assert.True(collider.enabled);
    }

    [Fact]
    public void Camera_EasesTowardThePlayer_LeadingOnTheSideItFaces()
    {
        s.player.transform.position = new Vector3(10, 5, 0);
        float x = s.follow.transform.position.x;
        Engine.RunFrame(0.1f);
        // The camera aims 2 units ahead of the player, at 12 for x 10, and covers 30% of the gap
        // each frame; from x 0 that would give 3.6.
        Assert.Equal(x + (12 - x) * 0.3f, s.follow.transform.position.x, 3);
        x = s.follow.transform.position.x;
        // Flipping the body's sprite moves the aim to 2 units behind, at 8 for x 10.
        s.body.GetComponent<SpriteRenderer>().flipX = true;
        Engine.RunFrame(0.1f);
        Assert.Equal(x + (8 - x) * 0.3f, s.follow.transform.position.x, 3);
        // y and z stay at the scene's 1 and -10, though the player is at y 5.
        Assert.Equal((1f, -10f), (s.follow.transform.position.y, s.follow.transform.position.z));
    }

    [Fact]
    public void Orb_PlaysEffectAndSound_IsCounted_AndRemoved()
    {
        // No frame runs, so the effect copy, the sound, the count and the orb's removal all come
        // from the single contact.
        Touch(s.orb, s.body);
        Assert.True(GameObject.Find("Effect(Clone)"));
        Assert.True(s.gui.OneShotAudioSource.isPlaying);
        Assert.Equal(1, s.level.orbsCollected);
        Assert.True(!s.orb);
    }

    [Theory]
    [InlineData(true, false, true)]
    [InlineData(false, true, true)]
    [InlineData(false, false, false)]
    public void OrbSpawner_BreaksOnce_ForAShurikenOrADashingPlayer(bool shuriken, bool dashing, bool breaks)
    {
        // A shuriken breaks the spawner, and so does a dashing player; a plain player does not.
        s.player.isdash = dashing;
        Touch(s.spawner, shuriken ? Shuriken() : s.body);
        // The drop is an orb or a bomb, so either copy counts as a break.
        Assert.Equal(breaks, GameObject.Find("Orb(Clone)") || GameObject.Find("Bomb(Clone)"));
        // The collider goes off at once, while the object is destroyed only after a frame.
        Assert.Equal(!breaks, s.spawner.GetComponent<Collider2D>().enabled);
        Run(1);
        Assert.Equal(!breaks, (bool)s.spawner);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Finish_EndsTheLevel_AndTheCompletePanelShowsWorldAndOrbs(bool dashing)
    {
        LevelManager.worldno = 2;
        PlayerPrefs.SetInt("orbs", 10);
        s.level.orbsCollected = 3;
        s.player.isdash = dashing;
        Touch(s.finish, s.body);
        Assert.True(s.level.waves[1].activeInHierarchy);
        // 10 saved plus 3 collected gives 13.
        Assert.Equal(13, PlayerPrefs.GetInt("orbs"));
        Assert.True(s.complete.gameObject.activeInHierarchy);
        // World 2 shows as x2 in each of the three labels, and the 3 orbs show as x3, with or
        // without a dash.
        Assert.Equal(("x2", "x2", "x2", "x3"), (s.complete.hours.text, s.complete.minutes.text, s.complete.seconds.text, s.complete.availabletext.text));
    }

    [Fact]
    public void WaveStop_StartsTheNextWave_AndHidesItself()
    {
        Touch(s.wavestop, s.body);
        // The first wave stop starts only waves[0]; waves[1] waits for the finish.
        Assert.Equal((true, false), (s.level.waves[0].activeInHierarchy, s.level.waves[1].activeInHierarchy));
        Assert.False(s.wavestop.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Spear_IsTriggeredOnce_Rises_Kills_AndStopsAtTheGround()
    {
        CollisionTrigger trigger = Scene.Trigger("SpearTrigger", null, CollisionTrigger.DestroyType.spearenable, 0);
        Animator animator = trigger.gameObject.AddComponent<Animator>();
        // The Animator starts disabled so the test can see the contact enable it.
        animator.enabled = false;
        trigger.gameObject.SetActive(true);
        GameObject spearobject = Scene.Obj("Spear", null);
        Collider2D collider = spearobject.AddComponent<BoxCollider2D>();
        EnableDisable spear = spearobject.AddComponent<EnableDisable>();
        spear.panels = EnableDisable.panel.spear;
        spearobject.SetActive(true);
        Touch(trigger, s.body);
        Assert.True(animator.enabled && s.gui.OneShotAudioSource.isPlaying);
        // The trigger's collider goes off, so it fires only once.
        Assert.False(trigger.GetComponent<Collider2D>().enabled);
        Engine.RunFrame(0.1f);
        // One frame after the trigger, the spear has risen from y 0 to 3.
        Assert.Equal(3, spearobject.transform.position.y, 3);
        Touch(spear, s.body);
        Assert.False(s.player.gameObject.activeInHierarchy);
        // The flag is cleared so the next check sees a new sound from hitting the ground.
        s.gui.OneShotAudioSource.isPlaying = false;
        // A collider on the Ground layer stops the spear: a frame later its y is still 3 and its
        // collider is off.
        Touch(spear, new GameObject("Ground") { layer = LayerMask.NameToLayer("Ground") }.AddComponent<BoxCollider2D>());
        Engine.RunFrame(0.1f);
        Assert.Equal(3, spearobject.transform.position.y, 3);
        Assert.False(collider.enabled);
        Assert.True(s.gui.OneShotAudioSource.isPlaying);
    }

    [Theory]
    [InlineData(3, 1)]
    [InlineData(4, 0)]
    public void Hut_ShowsABreakStageAHit_ThenBreaks(int level, int firststage)
    {
        // Level 3 starts at break stage 1 and level 4 at stage 0, so 3 or 4 hits in all break the
        // hut.
        LevelManager.levelno = level;
        Scene.Child<Tutorial>("Tutorial", s.gui.gameObject);
        // With a Tutorial under the canvas and istutorial set, breaking the hut changes the
        // tutorial's buttons.
        s.gui.istutorial = true;
        CollisionTrigger hut = Scene.Trigger("Hut", null, CollisionTrigger.DestroyType.breakablehut, 0);
        SpriteRenderer hutsprite = hut.gameObject.AddComponent<SpriteRenderer>();
        // Grey starts the hut at 0.5 in each channel; a frame after the break, red is above 0.5.
        hutsprite.color = Color.grey;
        hut.breakable = Scene.Child<SpriteRenderer>("Stage", hut.gameObject);
        hut.hutbreakstages = new[] { new Sprite(), new Sprite(), new Sprite() };
        hut.gameObject.SetActive(true);
        Run(1);
        Collider2D shuriken = Shuriken();
        Touch(hut, shuriken);
        Assert.Same(hut.hutbreakstages[firststage], hut.breakable.sprite);
        for (int stage = firststage; stage < hut.hutbreakstages.Length; stage++)
        {
            Touch(hut, shuriken);
        }
        Assert.True(!hut.breakable && !hut.GetComponent<BoxCollider2D>().enabled);
        // The break disables the shuriken button's Animator and, through the tutorial, shows the
        // left arrow while the dash button stays hidden.
        Assert.False(s.gui.btns.shurikenbtn.GetComponent<Animator>().enabled);
        Assert.Equal((true, false), (s.gui.btns.leftarrow.gameObject.activeInHierarchy, s.gui.btns.dashbtn.gameObject.activeInHierarchy));
        Run(1);
        Assert.True(hutsprite.color.r > 0.5f);
    }

    [Fact]
    public void DestroyParticle_RemovesAfterItsDelay_OrWhenItsParticlesStop()
    {
        GameObject delayed = Scene.Obj("Delayed", null);
        delayed.AddComponent<DestroyParticle>().delaydestroy = 1;
        GameObject sparks = Scene.Obj("Sparks", null);
        ParticleSystem particles = sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<DestroyParticle>();
        delayed.SetActive(true);
        sparks.SetActive(true);
        // After 0.5 seconds neither object is gone: one waits out its 1-second delay, the other
        // waits for its particles to stop.
        Run(5);
        Assert.True(delayed && sparks);
        particles.isPlaying = false;
        // Seven more frames make 1.2 seconds in all, past the delay, and by then the sparks'
        // particles have stopped.
        Run(7);
        Assert.True(!delayed && !sparks);
    }

    [Fact]
    public void MenuPanel_ShowsTheSavedOrbs_AndResumesTheMusic()
    {
        PlayerPrefs.SetInt("orbs", 42);
        OpenMenu();
        // Both orb labels show the saved 42, and the menu music is playing.
        Assert.Equal(new[] { "42", "42" }, System.Array.ConvertAll(s.gui.orbtexts, label => label.text));
        Assert.True(s.gui.soundbuttons.menusound.isPlaying);
    }

    [Fact]
    public void GameOverPanel_ShowsTheRewardedVideoButton_WhenAVideoIsAvailable()
    {
        s.gameover.gameObject.SetActive(true);
        // A video is available, as the ads test shows for this scene, so the button appears as the
        // panel opens.
        Assert.True(s.gameover.rewardedvideoButton.activeInHierarchy);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ShopPanel_LocksTheRewardButton_WhileTheDailyTimerRuns(bool running)
    {
        EnableDisable shop = Scene.Panel("Shop", s.gui.gameObject, EnableDisable.panel.shop);
        Button reward = Scene.Child<Button>("RewardedVideo", shop.gameObject);
        shop.rewardedvideoButton = reward.gameObject;
        GameObject timer = Scene.Obj("Timer", shop.gameObject);
        shop.hours = Scene.Child<Text>("Hours", timer);
        shop.minutes = Scene.Child<Text>("Minutes", timer);
        shop.seconds = Scene.Child<Text>("Seconds", timer);
        if (running)
        {
            // A claim time two hours ahead keeps the timer running.
            PlayerPrefs.SetString("dailyorbs", System.DateTime.Now.AddHours(2).ToString());
        }
        shop.gameObject.SetActive(true);
        Run(1);
        Assert.Equal((!running, running), (reward.interactable, timer.activeInHierarchy));
        // Just under two hours remain, so the hours label reads 01; with no saved time the label
        // stays empty.
        Assert.Equal(running ? "01" : "", shop.hours.text);
        // The countdown reaches zero while the shop stays open: the button unlocks, the timer hides.
        PlayerPrefs.SetString("dailyorbs", System.DateTime.Now.ToString());
        Run(2);
        Assert.Equal((true, false), (reward.interactable, timer.activeInHierarchy));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void AbilityButton_ShowsCharges_GreysAtNone_AndDrainsTheCooldownFill(int charges)
    {
        GameObject dashbutton = Scene.Obj("DashButton", null);
        Button button = dashbutton.AddComponent<Button>();
        Image image = dashbutton.AddComponent<Image>();
        EnableDisable ability = dashbutton.AddComponent<EnableDisable>();
        ability.panels = EnableDisable.panel.dashbtn;
        ability.availabletext = Scene.Child<Text>("Charges", dashbutton);
        ability.cooldownimage = Scene.Child<Image>("Cooldown", dashbutton);
        PlayerPrefs.SetInt("dashcount", charges);
        PlayerPrefs.SetFloat("dashcooldown", 4);
        dashbutton.SetActive(true);
        Assert.Equal(charges.ToString(), ability.availabletext.text);
        // With no charges the button's image is grey, otherwise white, and the label shows the
        // count.
        Assert.Equal(charges == 0 ? Color.grey : Color.white, image.color);
        button.interactable = false;
        Run(10);
        // Ten frames are 1 second of the 4-second cooldown, which leaves 1 - 1/4 = 0.75 of the
        // fill.
        Assert.Equal(0.75f, ability.cooldownimage.fillAmount, 3);
    }
}
