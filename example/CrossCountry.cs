// The start: does the host's part. It builds the CrossCountry scene's objects in code, as the
// Unity scene holds them, and plays it from standard input: each line is one second of play,
// ten frames of 0.1 s, with the KeyCode names on the line pressed in the first of them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class CrossCountry
{
    static void Main()
    {
        // Invariant culture keeps the decimal point in the :0.# output the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load();
        for (int seconds = 1; Console.ReadLine() is string line; seconds++)
        {
            // Extra spaces are skipped and a blank line is a second with no key; a name that is
            // not a KeyCode makes Enum.Parse throw.
            PlaySecond(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
            // Pressing R rebuilds the scene, so the truck and camera are found again each second
            // rather than kept.
            var truck = Object.FindObjectsOfType<Movement>()[0];
            var camera = Object.FindObjectsOfType<FollowPlayer>()[0];
            Console.WriteLine(
                $"{seconds}s x={truck.transform.position.x:0.#} y={truck.transform.position.y:0.#} fuel={Movement.fuelAmount:0.#} " +
                $"spin={truck.transform.localRotation.eulerAngles.z} traffic={Object.FindObjectsOfType<RoadObjects>().Length} " +
                $"{truck.ScoreText.text} {camera.FuelLVLText.text} {camera.EngineLVLText.text} {camera.CarLvlText.text} " +
                $"restart={(camera.restartPTR.enabled ? "on" : "off")} gameover={(camera.GameOverPTR.enabled ? "on" : "off")}");
        }
    }

    // Registers the scene under its name, as Unity's build settings list it, and loads it.
    public static void Load()
    {
        PlayerLoop.scenes["CrossCountry"] = Build;
        PlayerLoop.Load("CrossCountry");
    }

    public static void PlaySecond(params KeyCode[] keys)
    {
        // The keys count only in this first frame; the other nine are given none.
        PlayerLoop.Frame(0.1f, keys);
        for (int frame = 1; frame < 10; frame++) PlayerLoop.Frame(0.1f);
    }

    static void Build()
    {
        // The camera comes first, so that its Start loads the saved levels before the truck's Start reads them.
        var camera = new GameObject().AddComponent<FollowPlayer>();
        var truck = new GameObject { tag = "Car" };
        truck.AddComponent<SpriteRenderer>();
        // A 3 by 1 box: trucks one lane apart do not touch, since a y gap of 1, doubled, is 2,
        // which is not less than 1 + 1.
        truck.AddComponent<BoxCollider>().size = new Vector3(3, 1, 0);
        var movement = truck.AddComponent<Movement>();
        movement.ScoreText = new GameObject().AddComponent<Text>();
        movement.CurrentCar = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };

        camera.player = truck.transform;
        camera.restartPTR = new GameObject().AddComponent<SpriteRenderer>();
        camera.restartP = camera.restartPTR.transform;
        camera.GameOverPTR = new GameObject().AddComponent<SpriteRenderer>();
        camera.GameOverP = camera.GameOverPTR.transform;
        camera.FuelLVLText = new GameObject().AddComponent<Text>();
        camera.EngineLVLText = new GameObject().AddComponent<Text>();
        camera.CarLvlText = new GameObject().AddComponent<Text>();

        // The traffic car is a prefab, so it neither runs nor collides; the road's clones of it
        // do.
        var trafficCar = new GameObject(prefab: true);
        trafficCar.AddComponent<RoadObjects>();
        trafficCar.AddComponent<BoxCollider>().size = new Vector3(3, 1, 0);
        var road = new GameObject().AddComponent<Road>();
        road.Car = truck.transform;
        road.roadObject = trafficCar.transform;
    }
}
