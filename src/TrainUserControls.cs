/*
 * Handles the train's player controls: a throttle value clamped to 0..1, speed-dependent camera
 * tweens, and switching between the cab view and the station view, plus door toggling at a
 * station. Update turns on the five position tweens only above speed 4, and raises their target
 * height while the throttle is past half. SwitchCamera and SwitchDoors act only while a station is
 * set: they fire the camera click animation, then run the real switch 0.5 s later through Invoke.
 * GoInside and GoOutside cancel a pending RealSwitch, so a direct view change overrides a delayed
 * one.
 */
using UnityEngine;

public class TrainUserControls : MonoBehaviour
{
    private Train train;

    private float _vertical;

    public float vertical
    {
        get
        {
            return _vertical;
        }
        set
        {
            // Clamp01 stores 1.7 as 1 and -0.3 as 0.
            _vertical = Mathf.Clamp01(value);
        }
    }

    [Header("Движение камер по скорости:")]
    public TweenPosition[] ActionCamPos = new TweenPosition[5];
 
    public Animator richagAnim;
    public Animator camAnim;
    public Camera camInside;
    public GameObject cameraGUIButton;
    public GameObject camKabina; //камера в кабину

    public GameObject trainMesh;//поезд на линии

    public bool canSwitchCamera;
    private int i;

    /// <summary>
    /// Heights are taken from each tween's starting target y in Start, before Update overwrites it.
    /// For example, a to.y of 1.0 gives 1.02 here and 1.07 in the max array.
    /// </summary>
    private float[] tempTweenY = new float[5];
    private float[] tempMaxTweenY = new float[5];

    private void Start()
    {
        train = GetComponent<Train>();

        UITweenHelper.Instance.slidersTween.PlayReverse();

        for (i = 0; i < 5; i++)
        {
            tempTweenY[i] = ActionCamPos[i].to.y + 0.02f;
            tempMaxTweenY[i] = tempTweenY[i] + 0.05f;
        }
    }
    private void Update()
    {
        // At speed 4 or below, the tweens are disabled and their targets are left at whichever
        // height was set last.
        if (train.trainController.speed > 4)
        {
            for (i = 0; i < 5; i++)
            {
                ActionCamPos[i].enabled = true;
            }
            // Only the y of each target changes; x and z are kept.
            if (vertical > 0.5f)
            {
                for (i = 0; i < 5; i++)
                {
                    ActionCamPos[i].to = new Vector3(ActionCamPos[i].to.x, tempMaxTweenY[i], ActionCamPos[i].to.z);
                }
            }
            else
            {
                for (i = 0; i < 5; i++)
                {
                    ActionCamPos[i].to = new Vector3(ActionCamPos[i].to.x, tempTweenY[i], ActionCamPos[i].to.z);
                }
            }
        }
        else
        {
            for (i = 0; i < 5; i++)
            {
                ActionCamPos[i].enabled = false;
            }
        }
    }

    public void SwitchCamera()
    {
        if (train.currentStation)
        {
            if (camAnim.gameObject.activeInHierarchy)
            {
                camAnim.SetTrigger("Click");
            }
            // The delay lets the click animation play first. The method name string must match
            // RealSwitch exactly.
            Invoke("RealSwitch", 0.5f);
        }
    }


    public void SwitchDoors()
    {
        if (train.currentStation)
        {
            GameController.Instance.OffButton();

            if (camAnim.gameObject.activeInHierarchy)
            {
                camAnim.SetTrigger("Click");
            }
            Invoke("RealSwitchDoors", 0.5f);
        }
    }

    void RealSwitchDoors()
    {
        // When the train cannot move, the next train is respawned before the doors toggle.
        if (!train.canMove)
        {
            train.nextSpawner.RespawnTrain();
        }

        CamerasTrain.Instance.OffCameras();
        GameController.Instance.OffButton();

        if (train.currentStation.leftDoors && train.currentStation.rightDoors)
        {
            DoorsController.Instance.SwtichAllDoors();
        }

        // follower.forward maps the station's left/right side onto the train's travel direction,
        // so the right side passes its inverse.
        if (train.currentStation.leftDoors)
        {
            DoorsController.Instance.SwtichAllDoors(train.trainController.follower.forward);
        }
        if (train.currentStation.rightDoors)
        {
            DoorsController.Instance.SwtichAllDoors(!train.trainController.follower.forward);
        }

        // Both checks read the door state after the toggles above. The first shows the station
        // view and hides the sliders, and the second returns to the cab and shows them.
        if (GameController.Instance.IsTrainStopped && !DoorsController.Instance.isOpenDoors())
        {
            GoOutside();
            DoorsSound.Instance.PlayOpen();
            SetSliders(false);
        }

        if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
        {
            GoInside();
            DoorsSound.Instance.PlayClose();
            SetSliders(true);
        }
    }

    void SetSliders(bool active)
    {
        // PlayReverse is the same state Start sets on load. PlayForward is the other direction.
        if (active)
        {
            UITweenHelper.Instance.slidersTween.PlayReverse();
            CamerasTrain.Instance.OffCameras();
        }
        else
        {
            UITweenHelper.Instance.slidersTween.PlayForward();
            GameController.Instance.OffButton();
            CamerasTrain.Instance.OffCameras(); 
        }
    }

    /// <summary>
    /// Uses the inside camera's own active flag, not its hierarchy state, to decide which way to
    /// switch.
    /// </summary>
    void RealSwitch()
    {
        if (camInside.gameObject.activeSelf)
        {
            GoOutside();
        }
        else
        {
            GoInside();
        }
    }
    public void CamButtonClick()
    {
        if (camInside.gameObject.activeSelf)
        {
            GoOutside();
        }
        else
        {
            GoInside();
        }
    }

    public void GoInside()
    {
        CancelInvoke("RealSwitch");

        camInside.gameObject.SetActive(true);
        // With no station set, only the cab camera is turned on.
        if (train.currentStation)
        {
            train.currentStation.stationCamera.gameObject.SetActive(false);
        }
        if (camKabina)
        {
            camKabina.SetActive(true);
        }
        if (trainMesh)
        {
            trainMesh.SetActive(false);
        }
    }

    public void GoOutside()
    {
        CancelInvoke("RealSwitch");

        // Without both a station and its camera, nothing changes and the view stays inside.
        if (train.currentStation && train.currentStation.stationCamera)
        {
            Debug.Log("Going outside to " + train.currentStation.name + " cam: " + train.currentStation.stationCamera.name);
            camInside.gameObject.SetActive(false);
            train.currentStation.stationCamera.gameObject.SetActive(true);
           
            if (camKabina)
            {
                camKabina.SetActive(false);
            }
            if (trainMesh)
            {
                trainMesh.SetActive(true);
            }
            if (!train.canMove)
            {
                train.nextSpawner.RespawnTrain();
            }
        }

    }


}
