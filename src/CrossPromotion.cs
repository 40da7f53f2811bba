using UnityEngine;
using System.Collections.Generic;

public class CrossPromotion : MonoBehaviour {
	public static CrossPromotion instance;
	
	public List<CPdata> CPdatas = new List<CPdata>();
	
	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// The entry with the highest cppriority, or null when there is none.
	/// </summary>
	public CPdata GetCP(){
		CPdata best = null;
		foreach(CPdata data in CPdatas){
			if(best == null || data.cppriority > best.cppriority){
				best = data;
			}
		}
		return best;
	}
}
