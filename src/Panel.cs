using UnityEngine;

public class Panel : MonoBehaviour {
	/// <summary>
	/// Shown, then cleared, when this panel closes.
	/// </summary>
	public Panel ShowAfterClose;
	
	public void Show(){
		gameObject.SetActive(true);
		PanelController.instance.CurrentlyIn = this;
	}
	
	public void Close(){
		gameObject.SetActive(false);
		PanelController.instance.CurrentlyIn = null;
		if(ShowAfterClose != null){
			Panel next = ShowAfterClose;
			ShowAfterClose = null;
			next.Show();
		}
	}
}
