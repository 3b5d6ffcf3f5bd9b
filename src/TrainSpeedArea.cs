/*
 * Sets the speed limit when the player train enters this trigger, choosing the setting whose
 * direction matches the train's route-following direction.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TrainSpeedArea : MonoBehaviour
{
    [System.Serializable]
    public class Settings
    {
        public bool forward;
        public TrainSpeedControlManager.SpeedLimit speedLimit;
    }

    public Settings[] settings;

    void OnTriggerEnter(Collider col)
    {
        var train = col.GetComponentInParent<Train>();
        if (train && Train.player == train)
        {
            // If several entries match, the last one wins because each match overwrites the limit;
            // with no match the limit is unchanged.
            for (int i = 0; i < settings.Length; i++)
            {
                if (settings[i].forward == train.trainController.follower.forward)
                    TrainSpeedControlManager.Instance.currentSpeedLimit = settings[i].speedLimit;
            }
        }
    }
}
