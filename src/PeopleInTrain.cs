/*
 * Shows a random set of passenger figures matching the holder's passenger count, capped at nine.
 * CheckPeopleAfter hides every figure, copies them into a working list, then activates figures
 * picked one at a time from that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeopleInTrain : MonoBehaviour
{
    public GameObject[] peopleInTrain = new GameObject[10];
    public List<GameObject> listPeople = new List<GameObject>();
    public TrainPassangersHolder holderController;
    private int numPeople;
    private int index;
    private int remaining;
    void Start()
    {
        foreach (GameObject people in peopleInTrain)
        {
            people.SetActive(false);
        }
    }

    public void CheckPeopleAfter()
    {
        numPeople = holderController.passangers.Count;

        foreach (GameObject people in peopleInTrain)
        {
            people.SetActive(false);

            listPeople.Add(people);
        }

        if (numPeople > 9)
        {
            numPeople = 9;
        }

        remaining = listPeople.Count;
        for (int i = 0; i < numPeople; i++)
        {
            // Each pick is removed and remaining counted down, so the figures are distinct.
            index = Random.Range(0, remaining);
            listPeople[index].SetActive(true);
            listPeople.Remove(listPeople[index]);
            remaining -= 1;
        }
        // Clearing the list lets the next call rebuild it from the array without leftover entries.
        listPeople.Clear();
    }
}
