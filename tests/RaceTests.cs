/*
 * Xunit tests that build the race scene afresh for each case, run it frame by frame through
 * Engine, and check the game scripts' static state against worked numbers. Statics and PlayerPrefs
 * outlive a scene, so the constructor clears the ones the scene does not reset, and parallel runs
 * are turned off because every test shares them. Race builds the scene and runs its frames, Touch
 * and Collide hand the player a trigger or collision message from a freshly tagged object, and
 * Named finds scene objects by name prefix. Tests that narrow the spawner's box range put it back
 * in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the race scene anew; the scripts' statics stay as the last race left them.
public class RaceTests
{
    public RaceTests()
    {
        // The store's pay flag, the button flags and the tilt are not reset by the scene, so a
        // test that sets one would leak into the next without these lines.
        PlayerPrefs.DeleteAll();
        StoreStandIn.paysInTest = false;
        CarController.isRaceBtnDown = CarController.isBrakeBtnDown = false;
        Input.acceleration = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Each frame is 1/60 s, so 60 frames make one second of game time.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(1f / 60);
    }

    // The first frame starts the scene; the countdown ends in frame 181, and the car drives from 182.
    static RaceScene Race(int race = 0, int car = 1, int frames = 181)
    {
        // The countdown starts in frame 1's Start, at 1/60 s, and is due 3 s later, at 181/60 s;
        // it fires after that frame's Updates, so driving begins in frame 182.
        RaceScene scene = new RaceScene(race, car);
        Frames(frames);
        return scene;
    }

    /// <summary>
    /// The contact is made with Prefab, so it stays outside the scene: it never runs frames and
    /// Named never finds it.
    /// </summary>
    static void Touch(RaceScene s, string tag) => s.player.SendMessage("OnTriggerEnter", Engine.Prefab(tag, tag).AddComponent<Collider>());

    static void Collide(RaceScene s, string tag) => s.player.SendMessage("OnCollisionEnter", new Collision(Engine.Prefab(tag, tag)));

    static GameObject[] Named(string prefix) => Engine.objects.Where(o => o.name.StartsWith(prefix)).ToArray();

    [Fact]
    public void RaceStartResetsTheRace()
    {
        // These are set away from their starting values so that the assertions below prove the
        // first frame resets each of them.
        DriveCar.speed = 0;
        DriveCar.canDrive = false;
        DriveCar.camMove = true;
        DriveCar.ringCollect = 4;
        MainLevelUp.gameOverBool = true;
        RaceScene s = Race(frames: 1);
        Assert.Equal((100f, true, false, 0, false), (DriveCar.speed, DriveCar.canDrive, DriveCar.camMove, DriveCar.ringCollect, MainLevelUp.gameOverBool));
        Assert.False(s.healthBar.activeSelf);
        Assert.Equal(-31f, Named("Destroyer").Single().transform.position.z);
    }

    [Fact]
    public void NothingDrivesOrCountsBeforeTheCountdownEnds()
    {
        int laps = DriveCar.countForLevel;
        // After 180 frames the countdown is still running, so the pressed button and both contacts
        // must leave speed, position, laps and health as they were; two more frames pass frame 181
        // and give one frame of throttle.
        RaceScene s = Race(frames: 180);
        s.controls.RaceBtnDown();
        Touch(s, "RoadEnd");
        Touch(s, "Grass");
        Assert.Equal((100f, 0f, laps, 100f), (DriveCar.speed, s.player.transform.position.z, DriveCar.countForLevel, HealthBarScript.health));
        Frames(2);
        Assert.Equal(101.5f, DriveCar.speed);
    }

    [Fact]
    public void ThrottleAndBrakeStepEachFrameWithinTheirLimits()
    {
        RaceScene s = Race();
        s.controls.RaceBtnDown();
        Frames(1);
        // One frame of throttle adds 1.5, i.e. 90 per second at 1/60 s: 100 + 1.5 = 101.5.
        Assert.Equal(101.5f, DriveCar.speed);
        DriveCar.speed = 310;
        Frames(2);
        // From 310 the first frame adds 1.5 and the second adds nothing, so the throttle stops
        // adding once speed is above 310.
        Assert.Equal(311.5f, DriveCar.speed);
        s.controls.RaceBtnUp();
        Frames(1);
        // Released, the car coasts down 1.5 a frame: 311.5 − 1.5 = 310.
        Assert.Equal(310f, DriveCar.speed);
        DriveCar.speed = 170;
        Frames(2);
        // From 170 coasting takes off 1.5 once and then stops, so coasting does not go below
        // 168.5.
        Assert.Equal(168.5f, DriveCar.speed);
        s.controls.BrakeBtnDown();
        DriveCar.speed = 100;
        Frames(2);
        // Braking takes 3.5 a frame, 210 per second: 100 − 2 × 3.5 = 93.
        Assert.Equal(93f, DriveCar.speed);
        // Held for a second at 30 frames a second, speed gains the same 90.
        s.controls.BrakeBtnUp();
        s.controls.RaceBtnDown();
        for (int i = 0; i < 30; i++)
            Engine.Frame(1f / 30);
        // At 30 frames a second each frame adds 3, so 30 frames take 93 to 183.
        Assert.Equal(183f, DriveCar.speed, 3);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void TiltSteersAndCars1And3DriveAlongZOthersAlongMinusY(int car, bool alongZ)
    {
        RaceScene s = Race(car: car);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frames(1);
        Vector3 at = s.player.transform.position;
        // A tilt of 0.5 moves the car 3 sideways in one 1/60 s frame, i.e. 360 times the tilt per
        // second; forward it moves 100 × 1/60 at the unchanged speed 100.
        Assert.Equal(3f, at.x, 3);
        Assert.Equal(100f / 60, alongZ ? at.z : -at.y, 3);
        Assert.Equal(0f, alongZ ? at.y : at.z);
    }

    [Fact]
    public void RoadEndCountsALapAndShowsItsAnimationFor035Seconds()
    {
        RaceScene s = Race();
        int laps = DriveCar.countForLevel;
        Touch(s, "RoadEnd");
        Assert.Equal(laps + 1, DriveCar.countForLevel);
        Frames(20);
        // 0.35 s is 21 frames of 1/60 s, so the animation is still shown after 20 and gone after
        // the 21st.
        Assert.True(s.lapAnim.activeSelf);
        Frames(1);
        Assert.False(s.lapAnim.activeSelf);
    }

    [Fact]
    public void GrassAndCompetitorsCostHealthAndACompetitorStopsTheCarForASecond()
    {
        RaceScene s = Race();
        Touch(s, "Grass");
        // Grass costs 3 and a Grasscollision contact 5: 100 − 3 − 5 = 92; a competitor ("Race")
        // then costs 10, giving 82, and sets speed to 0.
        Assert.Equal(97f, HealthBarScript.health);
        Collide(s, "Grasscollision");
        Assert.Equal(92f, HealthBarScript.health);
        Touch(s, "Race");
        Assert.Equal((82f, 0f), (HealthBarScript.health, DriveCar.speed));
        Assert.True(s.healthBar.activeSelf && s.clash.isPlaying);
        Frames(59);
        Assert.Equal(0f, DriveCar.speed);
        Frames(1);
        // The stop lasts 60 frames, one second; afterwards the test expects speed 60.
        Assert.Equal(60f, DriveCar.speed);
        Frames(65);
        // 125 frames after the hit is past the two seconds healthBarCollectionText waits once it
        // sees the flag.
        Assert.False(s.healthBar.activeSelf);
    }

    [Fact]
    public void HealthBarShowsHealthAndAtZeroTheCrashStarts()
    {
        RaceScene s = Race();
        Touch(s, "Grass");
        Frames(1);
        // The bar shows health over 100: 97 gives 0.97 after the next frame.
        Assert.Equal(0.97f, s.bar.fillAmount, 3);
        // With health at 3, one more Grass contact brings it to 0, and the frame after shows the
        // crash started.
        HealthBarScript.health = 3;
        Touch(s, "Grass");
        Frames(1);
        Assert.True(DriveCar.camMove && Instantiation.canDeleteRoadAfterOver);
    }

    [Fact]
    public void BarrierCrashPansRemovesEnemiesThenEndsTheRound()
    {
        RaceScene s = Race();
        // The third lap count is set before the barrier ("Finish") so that the round's end can be
        // checked for the count going back to 0.
        DriveCar.countForLevel = 3;
        Touch(s, "Finish");
        Assert.True(DriveCar.speed == 0 && DriveCar.camMove && s.clash.isPlaying);
        Frames(1);
        // The crash pan moves the camera 145 per second, so 145/60 after one frame, while
        // competitors are already gone but the round is not yet over.
        Assert.Equal(145f / 60, s.drive.camera.transform.position.z, 3);
        Assert.Empty(Named("Competitor"));
        Assert.False(MainLevelUp.gameOverBool);
        Frames(22);
        Assert.Equal((false, false, 0, true), (DriveCar.camMove, DriveCar.canDrive, DriveCar.countForLevel, MainLevelUp.gameOverBool));
    }

    [Fact]
    public void MissileExplodesObstacleEndsTheRoundAtOnceAndLaterContactsAreIgnored()
    {
        RaceScene s = Race();
        s.player.transform.position = new Vector3(1, 0, 10);
        Touch(s, "DestroyMissile");
        // The explosion appears at the player's position offset by (0, 7, 5): (1, 0, 10) gives (1,
        // 7, 15).
        Assert.Equal("(1.00, 7.00, 15.00)", Named("Explosion").Single().transform.position.ToString());
        Assert.True(DriveCar.speed == 0 && DriveCar.camMove);

        // A second race in the same test: an obstacle collision ends the round within one frame,
        // and the grass and barrier contacts after it must change neither health nor camMove.
        s = Race();
        Collide(s, "Obstacle");
        Frames(1);
        Assert.True(MainLevelUp.gameOverBool);
        Touch(s, "Grass");
        Touch(s, "Finish");
        Assert.Equal((100f, false), (HealthBarScript.health, DriveCar.camMove));
    }

    [Fact]
    public void LevelUpPansTheCameraAndLevelCompleteDrivesTheCarAway()
    {
        RaceScene s = Race();
        DriveCar.camMoveCallingFromMainLevelUp = true;
        Frames(1);
        // With this flag the camera moves 30 per second, 0.5 in one frame, while the car stays
        // put.
        Assert.Equal((0.5f, 0f), (s.drive.camera.transform.position.z, s.player.transform.position.z));
        DriveCar.camMoveCallingFromMainLevelUp = false;
        DriveCar.camMoveForLevelComp = true;
        Frames(1);
        Assert.Equal(0.5f, s.drive.camera.transform.position.z);
        // With level complete the camera holds at 0.5 and the car moves 300 per second.
        Assert.Equal(300f / 60, s.player.transform.position.z, 3);
    }

    [Theory]
    [InlineData(0, 32f, -55f)]
    [InlineData(4, 26f, -25f, 25f)]
    public void CompetitorsArePlacedByRace(int race, float z, params float[] lanes)
    {
        Race(race, frames: 1);
        // Race 0 places one competitor at x −55 and race 4 two at x −25 and 25, at z 32 and 26
        // respectively.
        Assert.Equal(lanes, Named("Competitor").Select(c => c.transform.position.x));
        Assert.All(Named("Competitor"), c => Assert.Equal(z, c.transform.position.z));
    }

    [Fact]
    public void PassingTheNextSpawnZSpawnsBoxes2400Ahead()
    {
        RaceScene s = Race(frames: 1);
        s.player.transform.position = new Vector3(0, 0, 50);
        Frames(1);
        // Moving the player to z 50 passes the next spawn point; three boxes appear 2400 ahead, at
        // 2450, and the next frame adds none.
        Assert.Equal(new[] { 2450f, 2450f, 2450f }, Named("Box").Select(b => b.transform.position.z));
        Frames(1);
        Assert.Equal(3, Named("Box").Length);
    }

    [Theory]
    [InlineData(0, 1, 10f, -18f, 14f, 50f)]
    [InlineData(1, 2, 2f, 14f, 50f)]
    [InlineData(2, 11, 2f, -50f, -18f)]
    [InlineData(3, 12, 10f, -50f, -18f)]
    [InlineData(0, 15, 10f, -50f)]
    [InlineData(4, 2, 2f, -50f, 50f)]
    [InlineData(4, 12, 10f, -18f, 14f)]
    public void BoxHeightFollowsItsIndexAndItsLaneTheRace(int race, int box, float height, params float[] lanes)
    {
        // Lowest and highest bound the box index, the highest excluded, so these two lines let
        // only the given box spawn; the finally block restores 0 and 16 because the statics
        // outlive the test.
        EnemyRaceSpawn.lowestboxNumber = box;
        EnemyRaceSpawn.highestBoxNumber = box + 1;
        try
        {
            RaceScene s = Race(race, frames: 1);
            s.player.transform.position = new Vector3(0, 0, 50);
            Frames(1);
            // The cases expect height 10 for missiles (0, 1) and cars (12 to 15) and 2 for
            // barriers (2 to 10) and the ring (11), with the allowed lanes set by the race.
            Assert.All(Named("Box"), b => Assert.True(b.transform.position.y == height && lanes.Contains(b.transform.position.x)));
        }
        finally
        {
            EnemyRaceSpawn.lowestboxNumber = 0;
            EnemyRaceSpawn.highestBoxNumber = 16;
        }
    }

    [Fact]
    public void MoversMoveAndCarsAndMissilesLeaveOnceTheRoundIsOver()
    {
        RaceScene s = Race(frames: 1);
        GameObject missile = UnityEngine.Object.Instantiate(s.spawner.boxes[0]);
        GameObject ring = UnityEngine.Object.Instantiate(s.spawner.boxes[11]);
        GameObject barrier = UnityEngine.Object.Instantiate(s.spawner.boxes[2]);
        Frames(1);
        // In one frame the competitor moves 200/60 from z 32, the missile 420/60 from 0 and the
        // ring rises 90/60.
        Assert.Equal(32f + 200f / 60, Named("Competitor").Single().transform.position.z, 3);
        Assert.Equal(420f / 60, missile.transform.position.z, 3);
        Assert.Equal(90f / 60, ring.transform.position.y, 3);
        Named("Competitor").Single().SendMessage("OnTriggerEnter", barrier.GetComponent<Collider>());
        DataImplementer.instance.StopPlease();
        Frames(1);
        // Once StopPlease raises the removal flag, one frame leaves the ring as the only box and
        // no competitor.
        Assert.Equal(new[] { ring }, Named("Box"));
        Assert.Empty(Named("Competitor"));
    }

    [Theory]
    [InlineData(null, 200f, 420f)]
    [InlineData(4f, 200f, 420f)]
    [InlineData(5f, 250f, 475f)]
    [InlineData(12f, 250f, 475f)]
    [InlineData(19f, 250f, 500f)]
    public void MoverSpeedsFollowTheLevel(float? level, float car, float missile)
    {
        if (level != null)
            PlayerPrefs.SetFloat("level", level.Value);
        // No frame is run before the copies are made, so the first frame both starts them and
        // moves them once; z × 60, rounded, gives the speed per second.
        RaceScene s = Race(frames: 0);
        GameObject[] movers = { s.spawner.enemyCarForNewIdea[0], s.spawner.enemyCarForNewIdea[1], s.spawner.boxes[0] };
        movers = movers.Select(UnityEngine.Object.Instantiate).ToArray();
        Frames(1);
        Assert.Equal(new[] { car, car, missile }, movers.Select(m => MathF.Round(m.transform.position.z * 60)));
    }

    [Fact]
    public void MarkerKeeps150AheadAnd2AboveThePlayer()
    {
        RaceScene s = Race();
        Frames(1);
        Vector3 car = s.player.transform.position;
        Assert.Equal((car + new Vector3(0, 2, 150)).ToString(), s.marker.transform.position.ToString());
    }

    [Fact]
    public void UnpaidBuysReachTheStoreAndGrantNothing()
    {
        RaceScene s = Race(frames: 1);
        // Console output is captured because Debug.Log writes there, and each declined purchase is
        // expected to log one OnPurchaseFailed.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        s.store.Buy20Dimonds();
        s.store.Buy50Dimonds();
        s.store.Buy110Dimonds();
        s.store.Buy2ndCar();
        s.store.Buy3rdCar();
        s.store.BuyRemoveAds();
        Console.SetOut(console);
        Assert.Equal(6, log.ToString().Split("OnPurchaseFailed").Length - 1);
        // Ads reads "yes" although prefs were cleared, so a scene script must store that value
        // during the first frame.
        Assert.Equal((0, 0f, 0f, "yes"), (PlayerPrefs.GetInt("missiles"), PlayerPrefs.GetFloat("car2"), PlayerPrefs.GetFloat("car3"), PlayerPrefs.GetString("Ads")));
        Assert.True(s.secondCarButton.activeSelf && s.thirdCarButton.activeSelf);
    }

    [Fact]
    public void PaidBuysGrantTheirProductAndAnUnknownOneStillCompletes()
    {
        RaceScene s = Race(frames: 1);
        StoreStandIn.paysInTest = true;
        s.store.Buy20Dimonds();
        // 20 diamonds give 13 missiles; the 50 and 110 packs add 75 more, making 88.
        Assert.Equal(13, PlayerPrefs.GetInt("missiles"));
        s.store.Buy50Dimonds();
        s.store.Buy110Dimonds();
        Assert.Equal(88, PlayerPrefs.GetInt("missiles"));
        s.store.Buy2ndCar();
        s.store.Buy3rdCar();
        s.store.BuyRemoveAds();
        Assert.Equal((100f, 100f, "no"), (PlayerPrefs.GetFloat("car2"), PlayerPrefs.GetFloat("car3"), PlayerPrefs.GetString("Ads")));
        Assert.False(s.secondCarButton.activeSelf || s.thirdCarButton.activeSelf);
        // A product with an unknown id still completes and leaves the missile count at 88.
        Assert.Equal(PurchaseProcessingResult.Complete, s.store.ProcessPurchase(new PurchaseEventArgs(new Product("gold"))));
        Assert.Equal(88, PlayerPrefs.GetInt("missiles"));
    }
}
