using UnityEngine;

/// <summary>
/// Holds no logic. Fuel is drained in Movement.Update.
/// </summary>
public class Fuel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void fuelSystem(float fuelUsage)
    {
    
    }
}
