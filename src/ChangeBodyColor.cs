/*
 * Paints every material of the chosen skinned mesh with one color at start, optionally replacing
 * that color with a random hue.
 */
using UnityEngine;

public class ChangeBodyColor : MonoBehaviour
{
    [SerializeField]
    [Tooltip("色を変えたいメッシュ")]
    private SkinnedMeshRenderer mesh;
    [SerializeField]
    private Color color;

    [SerializeField]
    private bool random;

    void Start()
    {
        //ランダムで系統が変化するように色を変化させる
        if (random)
        {
            // Saturation 0.62 and full value keep the color bright, and only the hue varies.
            color = Color.HSVToRGB(Random.Range(0f, 1f), 0.62f, 1f);
        }
        for (int i = 0; i < mesh.materials.Length; i++)
        {
            mesh.materials[i].color = color;
        }
    }
}
