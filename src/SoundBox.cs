/*
 * Plays a random clip 0.5 to 2.5 s after the latest entry of a collider whose tag starts with "z".
 * Each new entry restarts the delay.
 */
using UnityEngine;

public class SoundBox : MonoBehaviour {

    public AudioClip[] clips;

    void play() {
        audio.PlayOneShot(clips[Random.Range(0, clips.Length)]);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.StartsWith("z") && clips != null) {
            CancelInvoke("play");
            Invoke("play", Random.Range(0.5f, 2.5f));
        }
    }
}
