// The jobs of shared/jobs.md, each run through the example's scenes with the commands a user types.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because Console, Engine's lists and PlayerPrefs are static; each test
/// reads what the game printed (one line per sound, trigger, scene, ad or URL) along with saved
/// values and positions.
/// </summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Console is redirected before Game.Start, so lines printed while the first scene is built
        // land in this test's writer.
        System.Console.SetOut(output);
        Game.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Game.Command(command);
    }

    // Chooses the level on the level select and waits until it has loaded; forgets what was printed.
    void Play(int level)
    {
        Run("tap Level " + level, "wait 1.75");
        // Emptying the builder means later Count and Once calls see only what happened inside the
        // level.
        output.GetStringBuilder().Clear();
    }

    // Each line was printed exactly once.
    void Once(params string[] lines) => Assert.All(lines, line => Assert.Equal(1, Count(line)));
    /// <summary>
    /// TrimEnd removes a trailing carriage return, and lines must match whole, so Count("sound
    /// CompSound") does not count "sound CompSound1".
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
    /// <summary>
    /// This throws when no active object has that name, which fails the test at that point.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 CameraAt => Camera.main.transform.position;

    [Fact]
    public void LevelSelectMovesToThePageOfTheHighestUnlockedGroup()
    {
        // Level 31 makes 31-40, the fourth page, the highest unlocked group, so the camera should
        // end at x = 3 × 5.625 = 16.875, where 5.625 is the one-page step that btnRight makes.
        PlayerPrefs.SetInt("Level 11", 1);
        PlayerPrefs.SetInt("Level 31", 1);
        Run("wait 0.02");
        Assert.Equal(new Vector3(1.2f, 0, -10), CameraAt);
        Assert.True(Object.FindObjectOfType<LevelSelection>().moving);
        Run("wait 1");
        Assert.Equal(new Vector3(16.875f, 0, -10), CameraAt);
        Assert.False(Object.FindObjectOfType<LevelSelection>().moving);
    }

    [Fact]
    public void ChoosingALevelFadesItsBallAndLoadsItBehindTheSmoke()
    {
        // The second tap on the same level is expected to add no sound, which Once checks.
        Run("tap Level 3", "tap Level 3");
        Once("sound CompSound1", "sound ButtonTap");
        Assert.False(Get<CircleCollider2D>("Level 3").enabled);
        // With nothing saved, SELECTLEVEL starts as 0 and becomes 3.
        Assert.Equal(3, PlayerPrefs.GetInt("SELECTLEVEL"));
        Run("wait 0.5");
        Transform holder = GameObject.Find("3").transform;
        // Mid-fade, the number's text and the holder's sprite both have alpha below 1, and the
        // ball's body has turned Dynamic.
        Assert.True(holder.GetChild(0).GetChild(0).GetComponent<TextMesh>().color.a < 1);
        Assert.True(holder.GetChild(2).GetComponent<SpriteRenderer>().color.a < 1);
        Assert.Equal(RigidbodyType2D.Dynamic, holder.GetChild(1).GetComponent<Rigidbody2D>().bodyType);
        // From the second tap, at 1.1 s the smoke has come in but the menu is still the scene; by
        // 1.7 s the smoke goes out and Level 3 loads, which is why Play waits 1.75 s.
        Run("wait 0.6");
        Assert.Equal(1, Count("trigger SmokeIn"));
        Assert.Equal(0, Count("scene Level 3"));
        Run("wait 0.6");
        Once("trigger SmokeOut", "scene Level 3");
    }

    [Fact]
    public void ChoosingAnEarlierLevelKeepsSelectLevel()
    {
        // A saved SELECTLEVEL of 7 stays after tapping level 3, so a lower choice never lowers it.
        PlayerPrefs.SetInt("SELECTLEVEL", 7);
        Run("tap Level 3");
        Assert.Equal(7, PlayerPrefs.GetInt("SELECTLEVEL"));
    }

    [Fact]
    public void PageButtonsSlideOnePageAndStopAtTheLeftEnd()
    {
        // From page one, btnRight moves to x = 5.625 and two btnLeft clicks stop at 0. Only two
        // Swipe sounds play, so the click made at the left end is refused silently.
        Run("wait 0.1", "click ButtonManager btnRight", "wait 0.3");
        Assert.Equal(new Vector3(5.625f, 0, -10), CameraAt);
        Run("click ButtonManager btnLeft", "wait 0.3", "click ButtonManager btnLeft", "wait 0.3");
        Assert.Equal(new Vector3(0, 0, -10), CameraAt);
        Assert.Equal(2, Count("sound Swipe"));
    }

    [Fact]
    public void PageButtonsAreRefusedWhileMovingAtTheRightEndAndWhileSliding()
    {
        // With Level 51 unlocked the camera heads for the sixth page, x = 5 × 5.625 = 28.125;
        // clicks made during that move, and btnRight at the end, play no Swipe.
        PlayerPrefs.SetInt("Level 51", 1);
        Run("wait 0.02", "click ButtonManager btnRight", "click ButtonManager btnLeft");
        Assert.Equal(0, Count("sound Swipe"));
        Run("wait 1", "click ButtonManager btnRight");
        Assert.Equal(0, Count("sound Swipe"));
        // Two quick btnLeft clicks give one Swipe and one page, ending at 22.5 = 4 × 5.625, so a
        // click made during a slide is refused.
        Run("click ButtonManager btnLeft", "click ButtonManager btnLeft", "wait 0.3");
        Assert.Equal(1, Count("sound Swipe"));
        Assert.Equal(new Vector3(22.5f, 0, -10), CameraAt);
    }

    [Theory]
    [InlineData(3, 0, "ad INTER for GAME", 3)]
    [InlineData(6, 0, "ad REWARD for GAME", 6)]
    [InlineData(2, 0, null, 2)]
    [InlineData(3, 3, null, 3)]
    [InlineData(1, 0, null, 0)]
    public void OnlyANewLevelAboveOneAsksForAnAd(int level, int maxLevel, string ad, int newMaxLevel)
    {
        // Level 3 or 6 above a MAXLEVEL of 0 asks for an interstitial or a rewarded ad; level 2
        // asks for none but still raises MAXLEVEL; a level equal to MAXLEVEL and level 1 ask for
        // none and leave it unchanged.
        PlayerPrefs.SetInt("MAXLEVEL", maxLevel);
        Run("tap Level " + level, "wait 1.75");
        // FirstOrDefault gives null when no printed line starts with "ad ", which matches the
        // cases expecting no ad.
        Assert.Equal(ad, output.ToString().Split('\n').Select(l => l.TrimEnd()).FirstOrDefault(l => l.StartsWith("ad ")));
        Assert.Equal(newMaxLevel, PlayerPrefs.GetInt("MAXLEVEL"));
    }

    [Fact]
    public void RewardedPowerAdBringsThePowerPlaneAndThePowerBall()
    {
        Play(1);
        // AndroidJavaObject.Call answers a REWARD request at once by sending "EASY,1" to
        // PlatformControl, so the rewarded callback runs within this click.
        Run("click ButtonManager btnPower");
        Once("ad REWARD for EASY", "sound PowerUp");
        Transform plane = GameObject.Find("PowerPlane(Clone)").transform;
        Assert.Equal(new Vector3(-8.5f, 2, -0.01f), plane.position);
        Assert.Equal(8, plane.rotation.eulerAngles.z);
        Assert.Equal(GameObject.Find("Circle512X512").transform.position, GameObject.Find("PowerBall(Clone)").transform.position);
    }

    [Fact]
    public void UnrewardedAdAnswersLeaveTheLevelAsItWas()
    {
        Play(1);
        // Sending the answers directly allows a ",0" that Call never sends; the empty output shows
        // that neither callback plays, spawns or unlocks anything.
        GameObject.Find("PlatformControl").SendMessage("AndroidCallUnity", "EASY,0");
        GameObject.Find("PlatformControl").SendMessage("AndroidCallUnity", "NEXT,0");
        Assert.Equal("", output.ToString());
        Assert.Null(GameObject.Find("PowerBall(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level 2"));
    }

    [Fact]
    public void PowerBallAtTheGoalPassesTheLevelAndIsGoneAfterFiveSecondsOrAtTheCamera()
    {
        Play(1);
        Run("click ButtonManager btnPower", "touch PowerBall(Clone) Goal");
        Once("sound CompSound1", "sound Success", "trigger SmokeIn");
        // Level 1's power-ball goal marks PowerComp rather than comp, unlocks Level 2 and leaves
        // waitAd set.
        Assert.True(Object.FindObjectOfType<PlayerScript>().PowerComp);
        Assert.Equal(1, PlayerPrefs.GetInt("Level 2"));
        Assert.True(PlatformControl.Instance.waitAd);
        // The power ball still exists after 4.9 s and is gone after 5.0 s, which puts its lifetime
        // at five seconds.
        Run("wait 4.9");
        Assert.NotNull(GameObject.Find("PowerBall(Clone)"));
        Run("wait 0.1");
        Assert.Null(GameObject.Find("PowerBall(Clone)"));
        // A fresh power ball that touches the MainCamera object is gone at once, without any wait.
        Run("click ButtonManager btnPower", "touch PowerBall(Clone) MainCamera");
        Assert.Null(GameObject.Find("PowerBall(Clone)"));
    }

    [Fact]
    public void AfterThePowerBallPassesTheLevelTheBallAndTheSkipCountNothing()
    {
        Play(1);
        // Because Count matches whole lines, the CompSound1 from the power ball's goal is not
        // counted; the ball's later goal and the skip button must add neither CompSound nor a NEXT
        // ad request.
        Run("click ButtonManager btnPower", "touch PowerBall(Clone) Goal", "touch Circle512X512 Goal", "click ButtonManager nextBtnAd");
        Assert.Equal(0, Count("sound CompSound") + Count("ad REWARD for NEXT"));
    }

    [Fact]
    public void RewardedSkipPassesTheLevel()
    {
        Play(4);
        // Call answers "NEXT,1", so nextAdCallBack(true) runs within the click and passes level 4
        // as a goal would.
        Run("click ButtonManager nextBtnAd");
        Once("ad REWARD for NEXT", "sound CompSound", "sound CompSound1", "sound Success");
        Assert.Equal(1, PlayerPrefs.GetInt("Level 5"));
        Assert.Equal(1, PlayerPrefs.GetInt("LOCK3"));
    }

    [Fact]
    public void BallAtTheGoalPassesTheLevelOnceAndTheMenuOpensOnTheNextPage()
    {
        Play(10);
        // The second touch is ignored because PlayerScript has already set comp. Levelpaar turns
        // the scene name "Level 10" into Substring(6) = "10", plus 1, giving the key "Level 11".
        Run("touch Circle512X512 Goal", "touch Circle512X512 Goal");
        Once("sound CompSound", "sound Success");
        Assert.Equal(1, PlayerPrefs.GetInt("Level 11"));
        // Level 11 belongs to 11-20, the second page, so the menu opens at x = 5.625.
        Run("click ButtonManager btnHome", "wait 1.5");
        Assert.Equal(new Vector3(5.625f, 0, -10), CameraAt);
    }

    [Fact]
    public void ACompletedLevelIgnoresThePowerBallAndDeath()
    {
        Play(1);
        // Once the ball has passed the level, a power-ball goal must play no second Success, and
        // DeadZone must play no Fail and must leave Ball in place.
        Run("touch Circle512X512 Goal", "click ButtonManager btnPower", "touch PowerBall(Clone) Goal", "touch Circle512X512 DeadZone");
        Assert.Equal(1, Count("sound Success"));
        Assert.DoesNotContain("sound Fail", output.ToString());
        Assert.NotNull(GameObject.Find("Ball"));
    }

    [Fact]
    public void DeathDestroysTheBallAndASecondLaterRespawnsIt()
    {
        Play(1);
        Vector3 start = GameObject.Find("Ball").transform.position;
        Run("touch Circle512X512 DeadZone", "wait 0.97");
        // StartsWith counts any printed sound whose name begins with Fail.
        Assert.Equal(1, output.ToString().Split('\n').Count(l => l.StartsWith("sound Fail")));
        Assert.Null(GameObject.Find("Circle512X512"));
        // About one second after death, the camera is back at (0, 0, -10) and a Ball(Clone) stands
        // at the starting position that was recorded before death.
        Run("wait 0.02");
        Assert.Equal(new Vector3(0, 0, -10), CameraAt);
        Assert.Equal(start, GameObject.Find("Ball(Clone)").transform.position);
    }

    [Fact]
    public void DeathCountWrapsToZeroOnTheSixthDeath()
    {
        Play(1);
        for (int death = 1; death <= 6; death++)
        {
            Run("touch Circle512X512 DeadZone", "wait 1");
            // Because the count wraps, death % 6 gives the expected 1, 2, 3, 4, 5 and then 0.
            Assert.Equal(death % 6, Object.FindObjectOfType<DeadScript>().deads);
        }
    }

    [Fact]
    public void LevelCameraWaitsPansToTheOriginThenFollowsTheBallWithinBounds()
    {
        Play(1);
        Run("wait 0.9");
        // At 0.9 s the camera still holds (3, -2); by 2.9 s it stands at (-2, 1); moving Ball to x
        // = 10 brings it only to x = 3, so x is capped there while y follows to 0.
        Assert.Equal(new Vector3(3, -2, -10), CameraAt);
        Run("wait 2");
        Assert.Equal(new Vector3(-2, 1, -10), CameraAt);
        GameObject.Find("Ball").transform.position = new Vector3(10, 0, 0);
        Run("wait 0.02");
        Assert.Equal(new Vector3(3, 0, -10), CameraAt);
    }

    [Fact]
    public void GravityFieldIsOffForASecondAfterThePlayerEnters()
    {
        Play(1);
        // The field is off at 0.9 s and on again by 1.1 s, so it returns about one second after
        // the touch.
        Run("touch Circle512X512 GravityField", "wait 0.9");
        Assert.False(Get<CircleCollider2D>("GravityField").enabled);
        Run("wait 0.2");
        Assert.True(Get<CircleCollider2D>("GravityField").enabled);
    }

    [Fact]
    public void RopesSpawnKnobsAtTheirAnchorsAndFollowTheirEnds()
    {
        Play(1);
        // Engine.objects keeps creation order, so the knobs are expected in x order -1, 0, 1.
        Assert.Equal(new[] { -1f, 0, 1 }, Engine.objects.Where(g => g.name == "Knob(Clone)").Select(g => g.transform.position.x));
        LineRenderer hinge = Get<LineRenderer>("HingeRope"), distance = Get<LineRenderer>("DistanceRope"), v = Get<LineRenderer>("VRope");
        Assert.True(hinge.material && hinge.numCapVertices == 90 && distance.numCornerVertices == 90 && v.positionCount == 3);
        foreach (string rope in new[] { "HingeRope", "DistanceRope", "VRope" })
            GameObject.Find(rope).transform.position += new Vector3(0, 1, 0);
        Run("wait 0.02");
        // Assert.Equal goes through Vector3's ==, which allows differences below 1e-5, so float
        // sums such as 3.25 need not be exact.
        Assert.Equal(new Vector3(-1, 3, 0), hinge.GetPosition(0));
        Assert.Equal(new Vector3(-1, 4, 0), hinge.GetPosition(1));
        Assert.Equal(new Vector3(0, 3.25f, 0), distance.GetPosition(0));
        Assert.Equal(new[] { new Vector3(0.5f, 3, 0), new Vector3(1, 4, 0), new Vector3(1.5f, 3, 0) }, Enumerable.Range(0, 3).Select(v.GetPosition));
    }

    [Fact]
    public void LabelsShowThePageAndTheLevelNumber()
    {
        Run("wait 0.02");
        // The labels are joined in the order they were created, so they are expected to be built
        // from the left page to the right.
        Assert.Equal("1-10 11-20 21-30 31-40 41-50 51-60", string.Join(" ", Engine.objects.Where(g => g.name == "Label").Select(g => g.GetComponent<UnityEngine.UI.Text>().text)));
        Play(12);
        Assert.Equal("12", Get<TextMesh>("LevelNumber").text);
        Assert.Equal(-19, Get<MeshRenderer>("LevelNumber").sortingOrder);
    }

    [Fact]
    public void ReloadAndHomeLoadTheirSceneAfterTheSmoke()
    {
        Play(3);
        Run("click ButtonManager btnReload", "wait 0.2", "click ButtonManager btnHome", "wait 0.2");
        // Every non-empty printed line is compared in order, so any extra sound, trigger or scene
        // line fails the test.
        Assert.Equal("sound Swipe|trigger SmokeInOut|scene Level 3|sound Swipe|trigger SmokeInOut|scene MainMenu", string.Join("|", output.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => l != "")));
    }

    [Fact]
    public void MenuButtonsCloseCreditsOpenTheStoreAndLog()
    {
        // Starting timeScale at 0 lets the later value of 1 show that a button resumed time.
        Time.timeScale = 0;
        Run("click ButtonManager btnCreditsClose", "click ButtonManager btnMoreGames", "click ButtonManager btnRateUs", "click ButtonManager btnWatchVideo");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("CreditsCanvas"));
        Assert.Equal(2, PlayerPrefs.GetInt("MoreGames") + PlayerPrefs.GetInt("RateUs"));
        // btnWatchVideo is expected to log "Watch Video" once.
        Once("url https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en", "url https://play.google.com/store/apps/details?id=com.example.ballpuzzle", "Watch Video");
    }

    [Fact]
    public void RewardTimesAreStoredADayAhead()
    {
        Run("click ButtonManager ResetEASYRewardTime", "click ButtonManager ResetNEXTRewardTime");
        // The keys hold DateTime.ToBinary as a decimal string. Now is read after the click, so the
        // gap is just under 24 hours, and 23.9 leaves room for the time the commands take.
        foreach (string key in new[] { "EASYREWARDTIME", "NEXTREWARDTIME" })
            Assert.InRange(System.DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))) - System.DateTime.Now, System.TimeSpan.FromHours(23.9), System.TimeSpan.FromHours(24));
    }

    [Fact]
    public void DialogsHideResumeCountAndQuitAndDeleteWipesSavedValues()
    {
        GameManager manager = GameManager.Instance;
        Time.timeScale = 0;
        Run("click GameManager btnLovedPlayingCanvasNo", "click GameManager btnExitNo", "click GameManager offerCanvasDisplay");
        Assert.Equal(1, PlayerPrefs.GetInt("Closed"));
        Once("1");
        Assert.True(Time.timeScale == 1 && manager.OfferCanvas.activeInHierarchy && !manager.ExitCanvas.activeInHierarchy && !manager.LovePlayingCanvas.activeInHierarchy);
        Time.timeScale = 0;
        // PlayerPrefs reads a missing key as 0, so 0 for both Closed and Level 1 shows that "key
        // Delete" wiped the values, including the Closed set by the first run.
        Run("click GameManager btnOfferCanvasNo", "key Delete", "click GameManager btnExitYes");
        Assert.True(Time.timeScale == 1 && !manager.OfferCanvas.activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("Closed") + PlayerPrefs.GetInt("Level 1"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EachStopMusicFlipsTheSound()
    {
        // Two clicks check a toggle rather than a setter: pause goes to true, then back to false.
        Run("click AudioManager StopMusic");
        Assert.True(AudioListener.pause);
        Run("click AudioManager StopMusic");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void MusicAndTransitionOutliveLoadsAndOneShotsEndThemselves()
    {
        // These objects are looked up in the menu before the level loads, so the later checks
        // compare the same instances.
        GameObject music = GameObject.Find("Music"), transition = GameObject.Find("Transition"), sound = GameObject.Find("MenuSound");
        Play(1);
        Assert.Null(GameObject.Find("Effect"));
        // Only these two instances carry those names after the load, so the level created no
        // second Music or Transition.
        Assert.Equal(new[] { transition, music }, Engine.objects.Where(g => g.name == "Music" || g.name == "Transition"));
        // Transition sits at the camera's x and y but 10 further along z, which is z 0 while the
        // camera is at -10.
        Assert.Equal(CameraAt + new Vector3(0, 0, 10), transition.transform.position);
        // The check goes through Object's bool conversion, which turns false once the object is
        // destroyed even though the reference remains.
        Assert.True(sound);
        Run("wait 1.5");
        Assert.False(sound);
    }
}
