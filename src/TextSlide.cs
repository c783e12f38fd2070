using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the text up by movementSpeed every frame, so the speed depends on frame rate.
/// </summary>
public class TextSlide : MonoBehaviour
{
    public Text textDescription;
    public float movementSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        textDescription.rectTransform.position = new Vector3(textDescription.rectTransform.position.x, textDescription.rectTransform.position.y + movementSpeed, textDescription.rectTransform.position.z);
    }
}
