/*
 * Counts passengers and bad points, then rates the level from 1 to 3 stars by passengers times 100
 * divided by bad points.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour
{
    public int totalPassangersCount;
    public float badPoints;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void AddPassanger()
    {
        totalPassangersCount += 1;
    }

    public void AddBadPoints(float count)
    {
        badPoints += count;
    }

    public int CalculateStars()
    {
        // Zero bad points become float.Epsilon, and the field keeps that value, so any passenger
        // gives a huge ratio and 3 stars, while zero passengers still give 0 and 1 star.
        if (badPoints == 0)
        {
            badPoints = float.Epsilon;
        }

        float ratio = (totalPassangersCount * 100) / badPoints;
        // Example: 3 passengers and 40 bad points give 300 / 40 = 7.5, which is 2 stars.
        if (ratio >= 10)
        {
            return 3;
        }
        else if (ratio >= 5)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
}
