using UnityEngine;

public class RoadObjects : MonoBehaviour
{
    public static int top;
    public static int bottom;
    void Start()
    {
        top = 2;
        bottom = -1;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// A hit from the Car-tagged object makes it spin, which ends the run.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //If the truck hits the road object It will spin.
        if (other.tag.Equals("Car"))
        {
            other.GetComponent<Movement>().spin();
        }
    }
}
