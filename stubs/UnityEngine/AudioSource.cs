// Stand-in for Unity's AudioSource: no device plays, each call is logged with the source's name.
namespace UnityEngine {
	public class AudioSource : Component {
		public AudioClip clip;

		public void Play(){
			Debug.Log("Play " + name);
		}

		public void Pause(){
			Debug.Log("Pause " + name);
		}

		public void PlayOneShot(AudioClip shot){
			Debug.Log("PlayOneShot " + name);
		}
	}
}
