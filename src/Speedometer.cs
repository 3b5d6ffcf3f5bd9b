/*
 * Copies the player train's speedometer string into this object's TextMesh every frame.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour
{
    private TextMesh textmesh;

	void Start ()
    {
        textmesh = GetComponent<TextMesh>();	
	}

	void Update ()
    {
        textmesh.text = Train.player.trainController.speedometer;
	}
}
