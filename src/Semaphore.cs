/*
 * Holds the go and stop light objects of a signal and shows one group at a time, hiding both
 * groups first. The first instance becomes the static Instance, and later ones remove their own
 * component, yet each still hides its lights in Awake.
 */
using UnityEngine;

public class Semaphore : MonoBehaviour
{
    public static Semaphore Instance;

    public GameObject[] Go;
    public GameObject[] Stop;

    void Awake()
    {
        if (Instance)
        {
            Destroy(this);
        }
        else
        {
            Instance = this;
        }
        HideAll();
    }

    void Update()
    {

    }

    public void ShowGo()
    {
        HideAll();
        foreach (var go in Go)
        {
            go.SetActive(true);
        }
    }

    public void ShowStop()
    {
        HideAll();
        foreach (var s in Stop)
        {
            s.SetActive(true);
        }
    }

    public void HideAll()
    {
        foreach (var go in Go)
        {
            go.SetActive(false);
        }

        foreach (var s in Stop)
        {
            s.SetActive(false);
        }
    }
}
