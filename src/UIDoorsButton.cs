/*
 * Tweens a door button one way while the player's train is stopped at a station and back
 * otherwise, and swaps open/close icons to the door state.
 */
using UnityEngine;

public class UIDoorsButton : MonoBehaviour
{

    UIWidget widget;
    UITweener tween;
    public GameObject open;
    public GameObject close;
    void Start()
    {
        widget = GetComponent<UIWidget>();
        tween = GetComponent<UITweener>();
    }

    void Update()
    {
        if (Train.player.currentStation && GameController.Instance.IsTrainStopped)
        {
            tween.PlayReverse();
        }
        else
        {
            tween.PlayForward();
        }

        if (open && close)
        {
            // Open icon shows while the doors are shut, close icon while they are open.
            bool isOpen = DoorsController.Instance.isOpenDoors();
            open.SetActive(!isOpen);
            close.SetActive(isOpen);
        }
        
    }
}
