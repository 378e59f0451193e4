using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Moves the truck left, drains fuel, ends the run and banks the distance into the score.
/// </summary>
public class Movement : MonoBehaviour
{
    public int playerXSpeed = 1;
    public float playerYSpeed = 1;
    public static bool start;
    public static float fuelAmount;
    public static int score;
    public bool outFuel;
    private bool spinning;
    private int spinSpeed;
    public static bool Restart;
    public static bool GameOver;
    //The Score text on the UI
    public Text ScoreText;
    //Array of the cars
    public Sprite[] CurrentCar;

    // Start is called before the first frame update
    void Start()
    {
        //Loads the current Truck from the Array
        GetComponent<SpriteRenderer>().sprite = CurrentCar[FollowPlayer.CarLvl];
        // CarLvl indexes CurrentCar, so the array needs a sprite for every reachable level. Level
        // 0 keeps the scene's scale and collider.
        if(FollowPlayer.CarLvl == 1)
        {
            //Changes the size of the sprite on the render 
            //And changes the size of the box collider
            transform.localScale = new Vector3(1f, 1f, 0);
            GetComponent<BoxCollider>().size = new Vector3(3, 1, 0);
        }
        if(FollowPlayer.CarLvl == 2)
        {
            transform.localScale = new Vector3(0.4f, 0.4f, 0);
            GetComponent<BoxCollider>().size = new Vector3(10, 2, 0);
        }
        if (FollowPlayer.CarLvl == 3)
        {
            transform.localScale = new Vector3(0.4f, 0.4f, 0);
            GetComponent<BoxCollider>().size = new Vector3(10, 2, 0);
        }
        //the Fuel amount is calculated 
        fuelAmount = 20*FollowPlayer.getCarLvl() * FollowPlayer.FuelLVL;
        // These statics survive scene reloads, so they are cleared here on every load.
        start = false;
        Restart = false;
        GameOver = false;
        //Loads the score from playerprefs
        score = PlayerPrefs.GetInt("Score");
        spinSpeed = 2;
    }

    // Update is called once per frame
    void Update()
    {
        //when the car is out of bounds:
        if (transform.position.x <= -320)
        {
            GameOver = true;
            Restart = true;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) && !Restart && !GameOver)
        {
            //Moves the transform up if is not at the limit
            if(transform.position.y + playerYSpeed < 2)
            {
            // This keeps y strictly between -2 and 2.
            transform.Translate(0f, playerYSpeed, 0);
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) && !Restart && !GameOver)
        {
            //Moves the transform down if is not at the limit
            if (transform.position.y - playerYSpeed > -2)
            {
                transform.Translate(0f, -playerYSpeed, 0);
            }

        }
        //Starts the game if left arrow is pressed
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Once set, start stays true until the scene reloads.
            start = true;
        }
        //Only runs if the start is true and the fuel amount is greater or 
        //Equal to 0 and The movement and the fuel drain is worked out with the
        // deltatime, the multipliers for the speed uses playerprefs and the fuel supply uses playerprefs
        if (start == true && fuelAmount >= 0)
        {
            // Movement and fuel drain use the same factor, so a full tank always covers fuelAmount
            // units. For example, 40 fuel gives 40 units, and the engine level only changes how
            // fast.
            transform.Translate(-playerXSpeed * FollowPlayer.getCarLvl() *  Time.deltaTime * FollowPlayer.EngineLVL, 0, 0);
            fuelAmount -= (playerXSpeed * FollowPlayer.getCarLvl() * Time.deltaTime * FollowPlayer.EngineLVL);
        }
        if(fuelAmount <= 0)
        {
            outFuel = true;
        }
        //OutFuel so the game will restart when it is 0
        if (outFuel)
        {
            Restart = true;
        }
        //Car Spins when it crashes into a another car.
        if (spinning)
        {
            spinSpeed++;
            transform.localRotation = Quaternion.Euler(0, 0, spinSpeed);
            // Restart is set every frame while spinning, which also stops Road from spawning.
            Restart = true;
        }
       if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("CrossCountry");
            // The scene load finishes after this frame, so these lines still run. Moving left
            // makes x negative, so x = -150 adds 150.
            score += (int)-transform.position.x;
            PlayerPrefs.SetInt("Score", score);
        }
        PlayerPrefs.SetInt("Score", score);
        ScoreText.text = "Score:" + score;
    }
    //Spins bool is set to true
    public void spin()
    {
        spinning = true;
    }
}
