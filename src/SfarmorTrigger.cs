/*
 * The armor pickup stores the armor flag on player contact, swaps the Player's material and
 * removes itself.
 */
using UnityEngine;

[System.Serializable]
public class SfarmorTrigger : MonoBehaviour {
	public Material plarmor;
	
	public virtual void OnTriggerEnter(Collider collision) {
		if(collision.gameObject.tag == "Player"){
			PlayerPrefs.SetInt("armor",1);
			GameObject.Find("Player").renderer.material = plarmor;
			Destroy(gameObject);
		}
	}
}
