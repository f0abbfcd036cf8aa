/*
 * Plays a clip by building a throwaway game object that carries a new AudioSource. The object is
 * either parented to an emitter so it follows it, or placed at a fixed point. Shorter overloads
 * fill in volume and pitch of 1 and no looping. One-shot sources destroy their object after the
 * clip's length.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour 
{
    public AudioManager()
    {
    }
    public AudioSource Play(AudioClip clip, Transform emitter)
    {
        return Play (clip, emitter, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Transform emitter, float volume)
    {
        return Play (clip, emitter, volume, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch)
    {
        //Create an empty game object
        GameObject go = new GameObject ("Audio: " + clip.name);
        go.transform.position = emitter.position;
        // The object is positioned first and then parented, so the sound starts at the emitter and
        // moves with it. Destroying the emitter also removes the sound.
        go.transform.parent = emitter;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource> ();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play ();
        Destroy (go, clip.length);
        return source;
    }

    public AudioSource Play(AudioClip clip, Vector3 point)
    {
        return Play(clip, point, false, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Vector3 point, bool loop)
    {
        return Play(clip, point, loop, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Vector3 point, bool loop, float volume)
    {
        return Play(clip, point, loop, volume, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Vector3 point, bool loop, float volume, float pitch)
    {
        //Create an empty game object
        GameObject go = new GameObject ("Audio: " + clip.name);
        go.transform.position = point;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource> ();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play ();

        // Looping sources are never destroyed here, so the caller must keep the returned source
        // and remove its object.
        if(!loop)
            Destroy (go, clip.length);
        else
            source.loop = true;

        return source;
    }
}
