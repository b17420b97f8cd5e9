using UnityEngine;
using UnityEngine.UI;

public class ImageScroll : MonoBehaviour
{
    private Image image;
    [SerializeField]
    private Vector2 speed;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is added per frame, so scroll rate follows frame rate.
        image.material.mainTextureOffset += speed;
    }
}
