using UnityEngine;

/// <summary>
/// Hides the door button while an object tagged "Govno" is inside this trigger.
/// </summary>
public class Kostil : MonoBehaviour {
    public UIWidget doorbutton;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Govno")
        {
            doorbutton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The button is shown again when that object leaves.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Govno")
        {
            doorbutton.gameObject.SetActive(true);
        }
    }
}
