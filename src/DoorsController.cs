/*
 * Keeps lists of left and right train doors, filled from every train in GameController by
 * UpdateDoors, and opens, closes or queries them as groups. A lazily found singleton gives access
 * to it, and if none is in the scene one is created on an empty object. Each Update tells all
 * doors to close while the train is not stopped, and in the editor the L key opens them all. Door
 * state is read as a number where above 0.9 counts as open and 0.1 or less counts as closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorsController : MonoBehaviour
{
    private static DoorsController _instance;
    public List<Doors> leftDoors;
    public List<Doors> rightDoors;

    public static DoorsController Instance
    {
        get
        {
            // Instance returns the cached object, otherwise searches the scene, and creates a new
            // component only when none exists.
            if (_instance)
            {
                return _instance;
            }
            var controller = FindObjectOfType<DoorsController>();
            if (controller)
            {
                _instance = controller;
            }
            else
            {
                _instance = Utils.CreateEmpty(null).gameObject.AddComponent<DoorsController>();
                _instance.name = "_DoorsController";
            }
            return _instance;
        }
    }

    void Awake()
    {
        // A second controller finds the first through Instance and removes itself, so only one
        // holds the door lists.
        if (Instance != this)
        {
            Debug.LogError("There is more than 1 DoorsControllers on scene!!!");
            Destroy(this);
        }
    }

    public void UpdateDoors()
    {
        // Each train's doors are appended to whatever the lists already hold.
        foreach (var train in GameController.Instance.trains)
        {
            leftDoors.AddRange(train.leftDoors); 
            rightDoors.AddRange(train.rightDoors);  
        }
    }

    void Update()
    {
        // Close is sent every frame while the train moves, so any opened door is told to close
        // again on each such frame.
        if (!GameController.Instance.IsTrainStopped)
        {
            SwitchDoors(leftDoors.ToArray(), false);
            SwitchDoors(rightDoors.ToArray(), false);
        }

        if(Application.isEditor && Input.GetKeyDown(KeyCode.L))
        {
            SwitchDoors(leftDoors.ToArray(), true);
            SwitchDoors(rightDoors.ToArray(), true);
        }
    }

    public void SwtichAllDoors(bool left)
    {
        if (left)
        {
            // Each side toggles by whether that side alone is fully open.
            SwitchDoors(leftDoors.ToArray(), !isOpenDoors(leftDoors.ToArray()));
        }
        else
        {
            SwitchDoors(rightDoors.ToArray(), !isOpenDoors(rightDoors.ToArray()));
        }
    }
    public void SwtichAllDoors()
    {
        // Both sides follow one shared test: if either side is fully open both are closed,
        // otherwise both are opened.
        SwitchDoors(leftDoors.ToArray(), !isOpenDoors());
        SwitchDoors(rightDoors.ToArray(), !isOpenDoors());
    }

    void SwitchDoors(Doors[] doors, bool state)
    {
        foreach (var d in doors)
        {
            if (state)
            {
                d.Open();
            }
            else
            {
                d.Close();
            }
        }
    }

    public bool isOpenDoors(Doors[] doors)
    {
        foreach (var d in doors)
        {
            // A door at exactly 0.9 counts as not open, and an empty array returns true.
            if (d.state <= 0.9f) return false;
        }
        return true;
    }

    public bool isClosedDoors()
    {
        // True only when both sides are fully shut.
        return isClosedDoors(leftDoors.ToArray()) && isClosedDoors(rightDoors.ToArray());
    }

    public bool isClosedDoors(Doors[] doors)
    {
        foreach (var d in doors)
        {
            // A door at exactly 0.1 counts as closed, and an empty array returns true.
            if (d.state > 0.1f) return false;
        }
        return true;
    }

    public bool isLeftDoorsOpen()
    {
        foreach (var d in leftDoors)
        {
            if (d.state <= 0.9f) return false;
        }
        return true;
    }

    public bool isRightDoorsOpen()
    {
        foreach (var d in rightDoors)
        {
            if (d.state <= 0.9f) return false;
        }
        return true;
    }

    public bool isOpenDoors()
    {
        // One fully open side is enough for this to return true.
        return isOpenDoors(leftDoors.ToArray()) || isOpenDoors(rightDoors.ToArray());
    }

    public float GetMinimumDoorState()
    {
        // States from both lists are packed into one array, left doors first, and reduced with
        // Mathf.Min; e.g. states 0.2, 1 and 0.5 give 0.2.
        float[] doorsStates = new float[leftDoors.Count + rightDoors.Count];
        for (int i = 0; i < leftDoors.Count; i++)
        {
            doorsStates[i] = leftDoors[i].state;
        }
        for (int i = 0; i < rightDoors.Count; i++)
        {
            doorsStates[leftDoors.Count + i] = rightDoors[i].state;
        }
        return Mathf.Min(doorsStates);
    }

    public float GetMaximumDoorState()
    {
        // Uses the same packing as the minimum, reduced with Mathf.Max instead, so the same
        // example gives 1.
        float[] doorsStates = new float[leftDoors.Count + rightDoors.Count];
        for (int i = 0; i < leftDoors.Count; i++)
        {
            doorsStates[i] = leftDoors[i].state;
        }
        for (int i = 0; i < rightDoors.Count; i++)
        {
            doorsStates[leftDoors.Count + i] = rightDoors[i].state;
        }
        return Mathf.Max(doorsStates);
    }
}
