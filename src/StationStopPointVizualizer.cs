/*
 * Sets the material's alpha from the curve, using time since level load taken modulo curve.length,
 * which is the curve's key count.
 */
using UnityEngine;

public class StationStopPointVizualizer : MonoBehaviour
{

    public Material mat;
    public float speed;
    public AnimationCurve curve;
    private float val;

    private Color col;

    void Start()
    {
        col = mat.color;
    }

    void Update()
    {
        val = curve.Evaluate(Time.timeSinceLevelLoad % curve.length);

        col.a = val;
        mat.color = col;
    }
}
