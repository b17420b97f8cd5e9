/*
 * Plays a footstep sound for the ground below: each Run call casts a ray straight down and plays a
 * random clip from the part of clips that matches the ground's tag.
 */
using UnityEngine;

//플레이어가 밟는 바닥에 따라 다른 발소리 재생
public class WalkSound : MonoBehaviour
{
    AudioSource source;
    [SerializeField] AudioClip[] clips;


    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();

    }

    void Run()
    {
        RaycastHit hit;

        // Nothing plays if no collider lies within 2 units below.
        if (Physics.Raycast(transform.position, new Vector3(0, -1f, 0), out hit, 2f) == false)
        {
            return;
        }

        string tag = hit.collider.tag;
        switch (tag)
        {
            case "Grass":

                // Integer Random.Range excludes its maximum, so this picks index 0 or 1; the cases
                // reach index 13, so clips needs at least 14 entries.
                source.PlayOneShot(clips[Random.Range(0, 2)]);
                break;

            case "Rock":

                source.PlayOneShot(clips[Random.Range(2, 5)]);
                break;

            case "Wood":

                source.PlayOneShot(clips[Random.Range(5, 8)]);
                break;

            case "Water":

                source.PlayOneShot(clips[Random.Range(8, 11)]);
                break;

            case "Cloud":

                source.PlayOneShot(clips[Random.Range(11, 14)]);
                break;
        }


    }
}
