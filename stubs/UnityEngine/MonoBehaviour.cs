// Stand-in for Unity's MonoBehaviour: Host runs Awake, Start, Update, coroutines and Invoke calls.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Component {
		internal bool awoken, started;

		/// <summary>Runs the routine at once up to its first yield, as Unity does.</summary>
		public void StartCoroutine(IEnumerator routine){
			Host.Run(this, routine);
		}

		public void Invoke(string method, float time){
			StartCoroutine(InvokeLater(method, time));
		}

		private IEnumerator InvokeLater(string method, float time){
			yield return new WaitForSeconds(time);
			Host.Send(this, method);
		}
	}
}
