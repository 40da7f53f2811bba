/*
 * A panel that counts as showing the rate-us prompt while its object is active.
 */
using UnityEngine;

public class RateUsScript : Panel {
	public static RateUsScript instance;
	
	public bool IsShowingRateUs {
		get { return gameObject.activeSelf; }
	}
	
	void Awake(){
		instance = this;
	}
}
