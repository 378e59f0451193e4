/*
 * Each test drives the CrossCountry scene frame by frame through PlayerLoop and checks the truck,
 * camera, road and static game values that result. xUnit builds a new GameTests for every test, so
 * the constructor sets FollowPlayer.firstTime to true and reloads the scene before each one.
 * PlayerLoop.Load keeps static fields, so values such as Movement.score carry over between tests
 * unless a test sets them.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class: the game keeps static state, so its tests run one after another.
public class GameTests
{
    public GameTests()
    {
        FollowPlayer.firstTime = true;
        CrossCountry.Load();
    }

    /// <summary>
    /// Takes the first match among scene objects only; the traffic prefab stays outside the scene,
    /// so it is never found here.
    /// </summary>
    static T Find<T>() where T : Component => Object.FindObjectsOfType<T>()[0];
    static Transform Truck => Find<Movement>().transform;
    static FollowPlayer Camera => Find<FollowPlayer>();

    [Fact]
    public void LeftArrowDrivesTheTruckAndUpArrowChangesLaneUpToTheTop()
    {
        // LeftArrow is pressed only in the first of ten frames, yet the truck ends at -1: it keeps
        // moving 0.1 per frame after the key is released.
        CrossCountry.PlaySecond(KeyCode.LeftArrow);
        Assert.Equal(-1, Truck.position.x, 3);
        // The camera, updated before the truck, stands at the truck's x of the frame before.
        Assert.Equal(-0.9, Camera.transform.position.x, 3);
        CrossCountry.PlaySecond(KeyCode.UpArrow);
        Assert.Equal(1, Truck.position.y);
        // A second UpArrow leaves y at 1, so 1 is the top lane.
        CrossCountry.PlaySecond(KeyCode.UpArrow);
        Assert.Equal(1, Truck.position.y);
    }

    [Fact]
    public void FuelLastsTwentySecondsThenTheTruckStopsAndRestartShows()
    {
        Find<Road>().spawnTimer = 1000;
        // One frame runs every Start before any Update, so the fuel read afterwards is the
        // starting amount.
        PlayerLoop.Frame(0.1f);
        Assert.Equal(20, Movement.fuelAmount);
        CrossCountry.PlaySecond(KeyCode.LeftArrow);
        for (int second = 2; second <= 19; second++) CrossCountry.PlaySecond();
        Assert.False(Camera.restartPTR.enabled);
        CrossCountry.PlaySecond();
        CrossCountry.PlaySecond();
        // With zero decimal places, -20 means twenty seconds of driving at about one unit a second
        // before the fuel ran out.
        Assert.Equal(-20, Truck.position.x, 0);
        Assert.True(Camera.restartPTR.enabled);
        var stoppedAt = Truck.position.x;
        CrossCountry.PlaySecond();
        Assert.Equal(stoppedAt, Truck.position.x);
    }

    [Fact]
    public void ATrafficCarSpawnsTenToTwentyAheadInALane()
    {
        var truckAtSpawn = float.NaN;
        PlayerLoop.Frame(0.1f, KeyCode.LeftArrow);
        for (int frame = 1; frame < 60; frame++)
        {
            PlayerLoop.Frame(0.1f);
            // FindObjectsOfType counts only clones, so the first count of 1 is the frame of the
            // first spawn.
            if (float.IsNaN(truckAtSpawn) && Object.FindObjectsOfType<RoadObjects>().Length == 1) truckAtSpawn = Truck.position.x;
        }
        var car = Assert.Single(Object.FindObjectsOfType<RoadObjects>()).transform.position;
        // The truck drives toward negative x, so a car ahead has the smaller x and this difference
        // is positive.
        Assert.InRange(truckAtSpawn - car.x, 10, 20);
        Assert.InRange(car.y, -1, 1);
    }

    [Fact]
    public void HittingATrafficCarSpinsTheTruckAndShowsRestart()
    {
        var road = Find<Road>();
        // Both boxes are 3 wide, so they overlap once the truck's x is below -3.5 + 3 = -0.5,
        // which it passes at -0.6 in the sixth frame.
        Object.Instantiate(road.roadObject, new Vector3(-3.5f, 0, 0), road.transform.rotation);
        CrossCountry.PlaySecond(KeyCode.LeftArrow);
        var angle = Truck.localRotation.eulerAngles.z;
        PlayerLoop.Frame(0.1f);
        Assert.True(Truck.localRotation.eulerAngles.z > angle && angle > 0);
        Assert.True(Camera.restartPTR.enabled);
    }

    [Fact]
    public void TheShopSellsLevelsForScore()
    {
        PlayerLoop.Frame(0.1f);
        Movement.score = 100;
        PlayerLoop.Frame(0.1f, KeyCode.Alpha1);
        // The first fuel level costs 30 (100 to 70), and the next costs 60.
        Assert.Equal(70, Movement.score);
        Assert.Equal("Fuel Tank Lvl:2", Camera.FuelLVLText.text);
        Assert.Equal(60, Camera.FuelCost);
        PlayerLoop.Frame(0.1f, KeyCode.Alpha2);
        Assert.Equal(40, Movement.score);
        Assert.Equal("Engine Lvl:2", Camera.EngineLVLText.text);
        PlayerLoop.Frame(0.1f, KeyCode.Alpha3);
        Assert.Equal(40, Movement.score);
        Assert.Equal("Car Lvl:1", Camera.CarLvlText.text);
        Movement.score = 200;
        PlayerLoop.Frame(0.1f, KeyCode.Alpha3);
        Assert.Equal(80, Movement.score);
        Assert.Equal("Car Lvl:2", Camera.CarLvlText.text);
        // Buying does not change the saved fuel and engine levels, which stay at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("FuelLVL"));
        Assert.Equal(1, PlayerPrefs.GetInt("EngineLVL"));
        // Once a level's text shows Max, that level is no longer sold.
        Movement.score = 5000;
        for (int buy = 0; buy < 5; buy++)
        {
            PlayerLoop.Frame(0.1f, KeyCode.Alpha1);
            PlayerLoop.Frame(0.1f, KeyCode.Alpha2);
            PlayerLoop.Frame(0.1f, KeyCode.Alpha3);
        }
        // After many buys the levels top out at 6, 5 and 2.
        Assert.Equal(6, FollowPlayer.FuelLVL);
        Assert.Equal(5, FollowPlayer.EngineLVL);
        Assert.Equal(2, FollowPlayer.CarLvl);
    }

    [Fact]
    public void RReloadsTheSceneKeepingScoreAndLevels()
    {
        PlayerLoop.Frame(0.1f);
        Movement.score = 30;
        PlayerLoop.Frame(0.1f, KeyCode.Alpha1);
        CrossCountry.PlaySecond(KeyCode.LeftArrow);
        for (int second = 2; second <= 5; second++) CrossCountry.PlaySecond();
        CrossCountry.PlaySecond(KeyCode.R);
        // R pressed in the first frame reloads the scene at that frame's end, and the score of 5
        // survives because the field is static.
        Assert.Equal("Score:5", Find<Movement>().ScoreText.text);
        Assert.Equal(0, Truck.position.x);
        Assert.Equal(40, Movement.fuelAmount);
        Assert.Equal("Fuel Tank Lvl:2", Camera.FuelLVLText.text);

        Movement.score = 120;
        PlayerLoop.Frame(0.1f, KeyCode.Alpha3);
        CrossCountry.PlaySecond(KeyCode.R);
        var truck = Find<Movement>();
        // Car level 2 shows the second sprite after reload.
        Assert.Same(truck.CurrentCar[1], truck.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(40, Movement.fuelAmount);
    }

    [Fact]
    public void LeavingTheRoadEndsTheGame()
    {
        Truck.position = new Vector3(-320, 0, 0);
        CrossCountry.PlaySecond();
        Assert.True(Camera.GameOverPTR.enabled);
        Assert.True(Camera.restartPTR.enabled);
    }
}
