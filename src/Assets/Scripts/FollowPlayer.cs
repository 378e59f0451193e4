using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Camera script that also runs the shop: keys 1, 2 and 3 buy fuel, engine and car upgrades, and
/// every purchase is saved to PlayerPrefs.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    private float offsety;
    private float offsetz = -10;
    //How many upgrades the player has can buy (Cannot Edit these values)
    public int MaxFuel = 6,MaxEngine = 5;
    private int  MaxCar = 3;
    //Cost For upgrade (This Can be edited)
    public int FuelCost = 30,EngineCost = 30,CarCost = 100;
    //Levels For Fuel and Engine
    public static int FuelLVL = 1,EngineLVL = 1,CarLvl = 0;

    public SpriteRenderer restartPTR;
    public SpriteRenderer GameOverPTR;
    public Transform GameOverP;
    public Transform restartP;
    //First Time runs When Game is First played then it is Set to false because the playerprefs are stored
    public static bool firstTime = true;
    //Texts For the Upgrade Levels:
    public Text FuelLVLText, EngineLVLText,CarLvlText;
    // Start is called before the first frame update
    void Start()
    {
        //Restart and GameOver Screens are disabled as they are textures on another plane 
        //and will be used later and if they are set to false they will not be visible.
        restartPTR.GetComponent<SpriteRenderer>().enabled = false;
        GameOverPTR.GetComponent<SpriteRenderer>().enabled = false;

        // Because firstTime is static, it stays false across scene reloads, so the saved values
        // are reset only once per launch.
        if (firstTime)
        {
            //Resets the playerPrefs to set the levels back to the starting position.
            PlayerPrefs.SetInt("Score", 0);
            PlayerPrefs.SetInt("FuelLVL", 1);
            PlayerPrefs.SetInt("EngineLVL", 1);
            PlayerPrefs.SetInt("FuelCost", 30);
            PlayerPrefs.SetInt("EngineCost", 30);
            PlayerPrefs.SetInt("CarCost", 120);
            PlayerPrefs.SetInt("CarLvl", 0);
            firstTime = false;
        }
        //All Values are replaced with the values shown in the 
        //shop, Using the saved values that are stored using playerprefs
        FuelLVL = PlayerPrefs.GetInt("FuelLVL");
        EngineLVL = PlayerPrefs.GetInt("EngineLVL");
        FuelCost = PlayerPrefs.GetInt("FuelCost");
        EngineCost = PlayerPrefs.GetInt("EngineCost");
        CarCost = PlayerPrefs.GetInt("CarCost");
        CarLvl = PlayerPrefs.GetInt("CarLvl");
    }

    // Update is called once per frame
    void Update()
    {
        //Camera will follow the player xPosition
        Vector3 CamPos = new Vector3(player.position.x, 0, offsetz);
        transform.position = CamPos;
        //The Restart and GameOver screens will be Shown
        if (Movement.Restart)
        {
            // The restart panel sits 5 units left of the camera, and z -2 places it in front of
            // the scene.
            restartP.position = new Vector3(transform.position.x - 5, transform.position.y, -2);
            restartPTR.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (Movement.GameOver)
        {
            GameOverP.position = new Vector3(transform.position.x, transform.position.y, -2);
            GameOverPTR.GetComponent<SpriteRenderer>().enabled = true;
        }
        //For the Fuel Upgrades
        if (Input.GetKeyDown(KeyCode.Alpha1) && Movement.score - FuelCost >= 0 && FuelLVL < MaxFuel)
        {
            Movement.score = Movement.score - FuelCost;
            FuelLVL += 1;
            // The cost is 30 times the new level. For example, buying at level 1 costs 30, and the
            // next buy costs 60.
            FuelCost = 30 * FuelLVL;
            PlayerPrefs.SetInt("FuelCost", FuelCost);
            PlayerPrefs.SetInt("FuelLVL", FuelLVL);
            PlayerPrefs.SetInt("Score", Movement.score);
            
        }
        //For Engine Upgrade
        else if (Input.GetKeyDown(KeyCode.Alpha2) )
        {
            if(Movement.score - EngineCost >= 0 && EngineLVL < MaxEngine)
            {
            Movement.score = Movement.score - EngineCost;
            // The engine cost rises by 30 per buy: 30, 60, 90 and so on.
            EngineCost += 30;
            EngineLVL += 1;
            PlayerPrefs.SetInt("EngineCost", EngineCost);
            PlayerPrefs.SetInt("EngineLVL", EngineLVL);
            PlayerPrefs.SetInt("Score", Movement.score);
            
            }

        }
        //For Car Upgrade
        else if (Input.GetKeyDown(KeyCode.Alpha3) && Movement.score - CarCost >= 0 && getCarLvl() < MaxCar)
        {
            Movement.score -= CarCost;
            CarLvl += 1;
            // After the first buy, CarLvl is 1 and the next cost is 2 * 120 = 240.
            CarCost = getCarLvl() * 120;
            PlayerPrefs.SetInt("CarCost", CarCost);
            PlayerPrefs.SetInt("CarLvl", CarLvl);
            PlayerPrefs.SetInt("Score", Movement.score);
            // This resets only the saved fuel and engine values. The static levels keep working
            // until the next Start reads these back.
            PlayerPrefs.SetInt("FuelLVL", 1);
            PlayerPrefs.SetInt("EngineLVL", 1);
            PlayerPrefs.SetInt("FuelCost", 30);
            PlayerPrefs.SetInt("EngineCost", 30);
        }
        if (FuelLVL < MaxFuel)
        {
            FuelLVLText.text = "Fuel Tank Lvl:" + FuelLVL;
        }
        else
        {
            FuelLVLText.text = "Fuel Tank Lvl:" + "Max";
        }
        if (EngineLVL < MaxEngine)
        {
            EngineLVLText.text = "Engine Lvl:" + EngineLVL;
        }
        else
        {
            EngineLVLText.text = "Engine Lvl:" + "Max";
        }
        if ((getCarLvl()) < MaxCar)
        {
            // The label shows the level 1-based.
            CarLvlText.text = "Car Lvl:" + (CarLvl + 1);
        }
        else
        {
            CarLvlText.text = "Car Lvl:" + "Max";
        }
    }
    //gets the traffic car level
    public static int getCarLvl()
    {
        // Returns the 1-based car level, which is used as a multiplier for speed, fuel and car
        // cost.
        return CarLvl + 1;
    }
}
