/*
 * Each frame, picks which signs to show from TrainSpeedControlManager. During a recommendation it
 * shows the station prepare or stop sign; otherwise it shows the fast or slow limit sign. While
 * the fast sign is shown and the train is overspeeding, that sign pulses.
 */
using UnityEngine;

public class SignsVizualizer : MonoBehaviour
{
    public GameObject fast;
    public GameObject slow;
    public GameObject stationPrepare;
    public GameObject stationStop;

    UIWidget fastWidget;

    float size = 0;

    void Update()
    {
        if (!fastWidget)
        {
            fastWidget = fast.GetComponent<UIWidget>();
        }

        if (TrainSpeedControlManager.Instance.isRecomendating)
        {
            // A stationP above 0.5 shows prepare, and 0.5 or less shows stop.
            stationPrepare.SetActive(TrainSpeedControlManager.Instance.stationP > 0.5f);
            stationStop.SetActive(TrainSpeedControlManager.Instance.stationP <= 0.5f);
            fast.SetActive(false);
            slow.SetActive(false);
        }
        else
        {
            stationPrepare.SetActive(false);
            stationStop.SetActive(false);
            fast.SetActive(TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.fast);
            slow.SetActive(TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.slow);
        }

        if (fast.activeSelf)
        {
            if (TrainSpeedControlManager.Instance.isOverSpeeding)
            {
                // size grows by 3 per second up to 3, then snaps back to 1, while alpha falls as 1
                // minus 0.3 times size; e.g. alpha is 0.7 at size 1 and about 0.1 at size 3.
                if (size < 3)
                {
                    size += Time.deltaTime * 3;
                }
                else
                {
                    size = 1;
                }

                fast.transform.localScale = Vector3.one * size;
                fastWidget.alpha = 1 - (size * 0.3f);
            }
            else
            {
                fastWidget.alpha = 1;
                size = 1;
                fast.transform.localScale = Vector3.one;
            }
        }
        else
        {
            // Every other state resets scale and alpha, so the next pulse starts from size 1.
            fastWidget.alpha = 1;
            size = 1;
            fast.transform.localScale = Vector3.one;
        }
    }
}
