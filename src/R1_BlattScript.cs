/*
 * Cut removes the GameObject carrying this component from the scene.
 */
using UnityEngine;

public class R1_BlattScript : MonoBehaviour
{
	/** Cut */
	public void Cut()
	{			
		Destroy (this.gameObject);
	}

}
