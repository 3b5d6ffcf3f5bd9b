/*
 * A boarding passenger in state goingInside that touches the box gets OnReach, and riders are
 * parked hidden under the holder. MarkPassangersForRelease snapshots the riders. Update lets that
 * snapshot out only while the player train is stopped at a station with doors open on some side,
 * sending each rider to the nearest exit on an open side and counting it. Every change to the
 * rider list ends in UpdateCount.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The passengers of one car: boarding targets, riders, and those to let out at this stop.
/// Its trigger box is where a boarding passenger counts as on board.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TrainPassangersHolder : MonoBehaviour
{
    public int count;
    public int capacity;
    public Transform[] targets;
    public List<PassangerController> passangers = new List<PassangerController>();
    public List<PassangerController> passangersForRelease = new List<PassangerController>();

    void Start()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        capacity = GetComponentInParent<Train>().vagonCapacity;
    }

    public Transform GetTarget(Vector3 pos)
    {
        var list = new List<Transform>(targets);
        list.Sort(new Utils.TransformDistanceCompararer(pos));
        // Sorts a copy by distance to pos, so targets keeps its order; targets needs at least one
        // entry, because list[0] is read unguarded.
        return list[0];
    }

    /// <summary>
    /// The rider travels hidden under the holder; PeopleInTrain shows figures for it.
    /// </summary>
    public void OnPassangerComes(PassangerController p)
    {
        p.transform.parent = transform;
        p.gameObject.SetActive(false);
        passangers.Add(p);
        UpdateCount();
    }

    public void MarkPassangersForRelease()
    {
        // A copy: riders who board later are not released, and Update can remove from passangers
        // while walking this list.
        passangersForRelease = new List<PassangerController>(passangers);
    }

    void OnTriggerEnter(Collider col)
    {
        PassangerController p = col.GetComponentInParent<PassangerController>();
        if (p && p.state == PassangerController.PState.goingInside)
        {
            p.OnReach();
        }
    }

    void Update()
    {
        // Until a station, a stop and an open door all hold, the marked list is kept and tried
        // again next frame.
        if (passangersForRelease.Count == 0 || !Train.player.currentStation || !GameController.Instance.IsTrainStopped)
        {
            return;
        }
        bool left = DoorsController.Instance.isLeftDoorsOpen();
        bool right = DoorsController.Instance.isRightDoorsOpen();
        if (!left && !right)
        {
            return;
        }
        foreach (var p in passangersForRelease)
        {
            passangers.Remove(p);
            p.transform.parent = null;
            p.gameObject.SetActive(true);
            // Leaving, not riding: PassangerController would switch an idleInside one off.
            p.state = PassangerController.PState.goindOutside;
            p.station = Train.player.currentStation;
            p.StartCoroutine(p.GoAway(GetExit(p.transform.position, left, right)));
            GameController.Instance.passangersTransfered++;
            Stats.TotalPassangers++;
        }
        passangersForRelease.Clear();
        UpdateCount();
    }

    Transform GetExit(Vector3 pos, bool left, bool right)
    {
        var list = new List<Transform>();
        foreach (var e in FindObjectsOfType<ExitNode>())
        {
            // An exit qualifies when the doors on its side are open, so with both sides open every
            // exit qualifies; if none qualifies, list[0] throws.
            if (e.left ? left : right)
            {
                list.Add(e.transform);
            }
        }
        list.Sort(new Utils.TransformDistanceCompararer(pos));
        return list[0];
    }

    void UpdateCount()
    {
        // count mirrors passangers.Count, and each PeopleInTrain bound to this holder gets
        // CheckPeopleAfter.
        count = passangers.Count;
        foreach (var people in FindObjectsOfType<PeopleInTrain>())
        {
            if (people.holderController == this)
            {
                people.CheckPeopleAfter();
            }
        }
    }
}
