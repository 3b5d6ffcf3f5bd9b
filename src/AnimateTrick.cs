/*
 * Swaps this object's UITexture image through the texture list on a repeating timer, looping back
 * to the first texture after the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimateTrick : MonoBehaviour
{
    public List<Texture> texture = new List<Texture>();
    private UITexture uitex;
    private int count;
    public float timer;

    private void Start()
    {
        this.uitex = this.gameObject.GetComponent<UITexture>();
        this.count = 0;
        this.InvokeRepeating("Animate", 0f, this.timer);
    }

    private void Animate()
    {
        this.uitex.mainTexture = this.texture[this.count];
        this.count++;

        // With three textures, the shown indices run 0, 1, 2, then 0 again.
        if (this.count >= this.texture.Count)
        {
            this.count = 0;
        }
    }
}
