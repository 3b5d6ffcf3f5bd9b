using UnityEngine;

/// <summary>
/// Switches a train's light objects; Instance is the player train's lights.
/// </summary>
public class TrainLights : MonoBehaviour
{
    public static TrainLights Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<TrainLights>();
            }
            return _instance;
        }
    }

    // True while the train is out on the street, set by LightTrigger.
    public static bool onStreet;

    public GameObject[] lights;

    private static TrainLights _instance;

    void Awake()
    {
        if (GetComponentInParent<Train>().isPlayer)
        {
            _instance = this;
        }
    }

    public void On()
    {
        foreach (GameObject light in lights)
        {
            light.SetActive(true);
        }
    }

    public void Off()
    {
        foreach (GameObject light in lights)
        {
            light.SetActive(false);
        }
    }
}
