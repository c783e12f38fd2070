/*
 * Plays a random clip from zombieSounds on the required AudioSource at start, looping it when
 * isPlayOnLoop is set. HitSound swaps in hitSound without looping, and ActivateRandom restores the
 * loop.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomlyActivate : MonoBehaviour
{
    public AudioSource zombieAD;
    public AudioClip[] zombieSounds;
    public bool isPlayOnLoop;
    public AudioClip hitSound;
    // Use this for initialization

    void Start()
    {
        zombieAD = gameObject.GetComponent<AudioSource>();
        if (isPlayOnLoop)
        {
            zombieAD.loop = true;
        }
        ActivateRandom();
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ActivateRandom()
    {
        if (isPlayOnLoop)
        {
            zombieAD.loop = true;
        }
        // An empty zombieSounds gives index 0, which throws.
        int i = Random.Range(0, zombieSounds.Length);
        zombieAD.clip = zombieSounds[i];
        zombieAD.Play();
    }
    public void HitSound()
    {
        zombieAD.loop = false;
        zombieAD.clip = hitSound;
        zombieAD.Play();
    }
}
