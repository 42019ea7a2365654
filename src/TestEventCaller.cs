using Percent.Event;
using UnityEngine;



public class TestEventCaller : MonoBehaviour
{
    public PercentTracker tracker;
    // Start is called before the first frame update
    void Start()
    {
        // tracker must be assigned in the Inspector; it fires once at start.
        tracker.trigger();     
    }

}
