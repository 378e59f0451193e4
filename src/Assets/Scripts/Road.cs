using UnityEngine;

public class Road : MonoBehaviour
{
    //Road prefab
    public Transform roadObject;
    //Timer variable
    static float Timer;
    //To tell when it has been spawned
    private bool spawned;
    public Transform Car;
    //Time for each car to spawn
    public int spawnTimer = 6;
    // Start is called before the first frame update
    void Start()
    {
        spawned = false;
        // Timer is static, so every Road shares it.
        Timer = 0;
    }

    // Update is called once per frame
    void Update() 
    {
        //Only runs when the game is running
        if(Movement.start == true  && Movement.Restart == false)
    {
            //10 to 20 is the area where the car will spawn
            int distanceAhead = Random.Range(10,20);
            // The integer Random.Range excludes its maximum, so with top 2 and bottom -1 the lanes
            // are -1, 0 and 1.
            int lane = Random.Range(RoadObjects.bottom, RoadObjects.top);
            // This spawns 10 to 19 units ahead on the negative x side.
            Vector3 pos = new Vector3(Car.position.x - distanceAhead, lane, Car.position.z);
            //Gets the time in seconds
            Timer += Time.deltaTime;
            //spawns a car every spawnTimer seconds
            if (((int)Timer) % spawnTimer == spawnTimer-1  && spawned == false && Movement.Restart == false)
            {
                Instantiate(roadObject, pos, transform.rotation);
                spawned = true;
                return;
            }
            // This clears the flag when the whole seconds mod 7 equal 6, e.g. at 6 s.
            if (((int)Timer) % (spawnTimer + 1) == spawnTimer && spawned == true)
            {
                spawned = false;
            }
        }
    }
}
