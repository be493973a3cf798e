/*
 * Runs the camera's rendered image through the given material before it is shown.
 */
using UnityEngine;

public class Gameboy : MonoBehaviour
{
    public Material gameboyMaterial;

    private void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        Graphics.Blit(src, dst, gameboyMaterial);
    }
}
