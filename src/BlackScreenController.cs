/*
 * Copies the 0 to 1 alpha onto the texture each frame, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlackScreenController : MonoBehaviour
{
    [Range(0, 1)]
    public float alpha;

    public UITexture texture;

	void Update ()
	{
	    texture.alpha = alpha;
	}
}
