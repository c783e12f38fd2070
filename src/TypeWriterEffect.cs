/*
 * Appends word to the Text component one character at a time through a coroutine, waiting
 * delayTime between characters. typeSound plays for each non-space character when a clip is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class TypeWriterEffect : MonoBehaviour
{
    public float delayTime;
    public AudioClip typeSound;
    public AudioSource audio;
    public string word;
    public Text textComponent;

    // Use this for initialization
    void Start()
    {
        textComponent = this.gameObject.GetComponent<Text>();
        audio = this.gameObject.GetComponent<AudioSource>();
		StartCoroutine ("TypeText");
    }

    IEnumerator TypeText()
    {
        foreach (char letter in word.ToCharArray())
        {
            textComponent.text += letter;
            if (typeSound && letter != ' ')
            {
                audio.PlayOneShot(typeSound);
                
            }
            // A 5-letter word with delayTime 0.1 takes about 0.5 s, and any text already present
            // is kept, not cleared.
            yield return new WaitForSeconds(delayTime);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
