/*
 * Sits on a train and, on contact, steers a passenger who is going inside toward whichever of two
 * next targets is closer to it. The collider is switched on only while the game reports the train
 * as stopped.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TargetChangerMain : MonoBehaviour
{

    public Transform nextTargetLeft;
    public Transform nextTargetRight;

    private Train train;

    void Awake()
    {
        this.train = this.GetComponentInParent<Train>();
    }

    void Update()
    {
        // The collider is updated every frame, so no trigger events arrive while the train moves.
        this.GetComponent<Collider>().enabled = GameController.Instance.IsTrainStopped;
    }

    void OnTriggerEnter(Collider col)
    {
        this.ChangeTarget(col);
    }


    private void ChangeTarget(Collider col)
    {
        PassangerController passanger = col.GetComponentInParent<PassangerController>();
        // The passenger needs a target that is a child of this object, it must be going inside,
        // and the doors must be open.
        if (passanger && passanger.target && passanger.target.parent == this.transform && passanger.state == PassangerController.PState.goingInside && DoorsController.Instance.isOpenDoors())
        {
            Utils.TransformDistanceCompararer compararer = new Utils.TransformDistanceCompararer(passanger.transform.position);

            List<Transform> possibleTargets = new List<Transform>();
            possibleTargets.Add(this.nextTargetLeft);
            possibleTargets.Add(this.nextTargetRight);

            // After sorting by distance from the passenger, index 0 is the nearer of the left and
            // right targets.
            possibleTargets.Sort(compararer);

            passanger.SetTarget(possibleTargets[0]);
        }
    }
}
