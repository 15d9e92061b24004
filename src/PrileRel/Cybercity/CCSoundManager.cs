/*
 * Each sound gets its own new GameObject with an AudioSource, placed at the given position or, for
 * the PlaySoundFx overloads, at the manager's own position. One-shot hosts destroy themselves
 * after the clip's length, while looping ones stay until StopLoopingSound destroys them.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Plays the game's sound effects and soundtrack. Each call plays a temporary AudioSource and returns it; looping
    /// sources live until StopLoopingSound.
    /// </summary>
    public class CCSoundManager : PersistentSingleton<CCSoundManager>
    {
        public AudioSource PlaySoundFx(string resourcePath, bool loop = false)
        {
            // Resources.Load returns null for a path with no clip, and PlaySound then plays
            // nothing and returns null.
            return PlaySoundFx(Resources.Load<AudioClip>(resourcePath), loop);
        }

        public AudioSource PlaySoundFx(AudioClip clip, bool loop)
        {
            return PlaySound(clip, transform.position, loop);
        }

        public AudioSource PlayLoopSoundFx(string resourcePath)
        {
            return PlaySoundFx(resourcePath, true);
        }

        public AudioSource PlayMenuSoundtrack()
        {
            return PlaySoundFx(C.SOUNDTRACK_MENU_PATH, true);
        }

        public AudioSource PlaySound(AudioClip clip, Vector3 position, bool loop)
        {
            return PlaySound(clip, position, 1f, loop);
        }

        public AudioSource PlaySound(AudioClip clip, Vector3 position, float volume, bool loop)
        {
            if (clip == null) return null;
            GameObject host = new GameObject("TempAudio_" + clip.name);
            host.transform.position = position;
            AudioSource source = host.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.loop = loop;
            source.Play();
            Debug.Log("[sound] " + clip.name + (loop ? " (loop)" : ""));
            // A looping source returned here must be kept and passed to StopLoopingSound, or its
            // host object stays in the scene.
            if (!loop) Destroy(host, clip.length);
            return source;
        }

        public void StopLoopingSound(AudioSource source)
        {
            if (source == null) return;
            source.Stop();
            // Destroys the whole host object, which was made only for this source.
            Destroy(source.gameObject);
        }
    }
}
