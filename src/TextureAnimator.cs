/*
 * Cycles a material's main texture through an array, moving speed frames per second.
 */
using UnityEngine;

public class TextureAnimator : MonoBehaviour
{
    public float speed;
    public Material material;
    public Texture[] textures;
    float frameTime;

    void Update()
    {
        int frames = textures.Length;
        if (frames == 0)
            return;

        frameTime += Time.deltaTime * speed;
        // Abs keeps the index non-negative for negative speed; frameTime 7.3 with 3 textures gives
        // index 1.
        material.mainTexture = textures[(int)Mathf.Abs(frameTime) % frames];
    }
}
