using UnityEngine;

//Abstrakte Klasse für Gartenschere und Akkuschrauber. Nötig um den automatischen Ray zuregeln der jeweiligen Gegenstände
public abstract class R1_SpezializedPickUp : MonoBehaviour {

	//Flag ob das Item Äqippiert ist
	protected bool isEquipped;

	//Muss in den erbenden Klassen verhalten besitzen.
	public abstract void TakeAction();

	/// <summary>
	/// The flag is set before TakeAction, so the subclass reads the new state. Every call triggers
	/// TakeAction, even with an unchanged value.
	/// </summary>
	public void SetIsEquipped(bool arg){
		this.isEquipped=arg;
		TakeAction();
	}

	public bool GetIsEquipped(){
		return isEquipped;
	}
}
