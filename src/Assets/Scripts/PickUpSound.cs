/*
 * Plays the pick-up clip through this object's AudioSource when a Player-tagged collider enters.
 */
using UnityEngine;

public class PickUpSound : MonoBehaviour
{
    public AudioClip pickUpSound;

    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<AudioSource>().PlayOneShot(pickUpSound);
        }
    }
}
