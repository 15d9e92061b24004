/*
 * Plays the assigned clip through CCSoundManager at this object's position whenever its renderer
 * becomes visible, and stops it when the renderer goes invisible. DisableAudio mutes it and blocks
 * new playback. EnableAudio lifts the block and resumes the source it played last.
 */
using PrileRel.Cybercity;
using UnityEngine;

namespace PrileRel.Cybercity
{
   public class CCLoopableSfx : MonoBehaviour
   {
      [SerializeField]
      [Header("settings audio")]
      protected AudioClip sfx;
      protected AudioSource audioSource;
      protected bool _audioDisabled;

	  [SerializeField]
	  public float sfxVolume = 0.01f;

      private void OnBecameVisible()
      {
         if (sfx == null || _audioDisabled) return;
         // Each time the object becomes visible, a new source is requested and replaces the stored
         // reference.
         audioSource = CCSoundManager.Instance.PlaySound(this.sfx, transform.position, sfxVolume, true);

         if (this.audioSource != null)
         {
             audioSource.Play();
         }
      }

      private void OnBecameInvisible()
      {
         StopAudio();
      }

      protected void StopAudio()
      {
         if (audioSource != null)
         {
            audioSource.Stop();
         }
      }

      protected void AudioStart()
      {
          if (audioSource != null)
          {
              audioSource.Play();
          }
      }

      /// <summary>
      /// No new source is requested here, so nothing plays if the object has not yet become
      /// visible.
      /// </summary>
      public void EnableAudio()
      {
         _audioDisabled = false;
         AudioStart();
      }

      public void DisableAudio()
      {
         _audioDisabled = true;
         StopAudio();
      }
   }
}
