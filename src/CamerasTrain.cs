/*
 * Cycles a set of alternative cameras in place of a main camera, showing one at a time.
 * ActivateCams hides the main camera and advances to the next camera in the set, and OffCameras
 * brings the main camera back.
 */
using UnityEngine;
#pragma warning disable 0219
public class CamerasTrain : MonoBehaviour
{
    public GameObject MainCam = null;
    public GameObject[] Cameras;
    private int i = 0;
    public static CamerasTrain Instance;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Instance = this;
    }
    

    public void ActivateCams()
    {
        DisableAll();
        MainCam.SetActive(false);
        ChangeCam();
    }
    //camera change function
    public void ChangeCam()
    {
        // The index wraps around. With three cameras and i at 2, the else branch hides Cameras[2]
        // and shows Cameras[0].
        if (i < Cameras.Length - 1)
        {
            Cameras[i].SetActive(false);
            Cameras[++i].SetActive(true);
        }
        else
        {
            Cameras[i].SetActive(false);
            Cameras[i = 0].SetActive(true);
        }
    }
    public void OffCameras()
    {
        // Cancels any pending Invoke calls of ChangeCam on this component, so the cycling cannot
        // re-enable a camera after the main view returns.
        CancelInvoke("ChangeCam");
        DisableAll();
        MainCam.SetActive(true);
    }
    //cameras disable function for the previous operations
    public void DisableAll()
    {
        foreach (GameObject e in Cameras)
        {
            e.SetActive(false);
        }
    }
    //check if main camera is being displayed
    public bool MainCamEnable()
    {
        if (MainCam.activeSelf)
        {
            return true;
        }
        return false;
    }
}
