using UnityEngine;

/// <summary>
/// Marks a car; its TrainController takes the speed of target, the train ahead of it.
/// </summary>
public class TrainVagon : MonoBehaviour
{
    public Train target;
}
