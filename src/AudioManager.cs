/*
 * Holds one clip per game sound and plays each as a one-shot through the AudioSource on the same
 * object. Awake stores the most recently woken manager in Instance, so other code can reach it
 * without a reference.
 */
using UnityEngine;

namespace PathUI {
	/// <summary>
	/// Plays the game's sounds through the AudioSource on its object.
	/// </summary>
	public class AudioManager : MonoBehaviour {
		public enum UI_Sounds { ButtonTap }

		public static AudioManager Instance { get; private set; }

		public AudioClip start;
		public AudioClip tap;
		public AudioClip scoreIN;
		public AudioClip die;
		public AudioClip checkpointIN;
		public AudioClip checkpointCrash;
		public AudioClip slowIN;
		public AudioClip slowWarn;
		public AudioClip slowOUT;
		/// <summary>Indexed by UI_Sounds.</summary>
		public AudioClip[] uiSounds;

		void Awake(){
			Instance = this;
		}

		public void PlayStart(){ Play(start); }
		public void PlayTap(){ Play(tap); }
		public void PlayScoreIN(){ Play(scoreIN); }
		public void PlayDie(){ Play(die); }
		public void PlayCheckpointIN(){ Play(checkpointIN); }
		public void PlayCheckpointCrash(){ Play(checkpointCrash); }
		public void PlaySlowIN(){ Play(slowIN); }
		public void PlaySlowWarn(){ Play(slowWarn); }
		public void PlaySlowOUT(){ Play(slowOUT); }

		public void PlayOne(UI_Sounds sound){
			// uiSounds needs an entry at each value's int index; ButtonTap is 0.
			Play(uiSounds[(int)sound]);
		}

		private void Play(AudioClip clip){
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
}
