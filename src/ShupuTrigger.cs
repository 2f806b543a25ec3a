/*
 * Unless the armor flag is set, touching this plays the player's death animation, waits for it to
 * finish, then reloads the current level and clears game mode.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShupuTrigger : MonoBehaviour {
	public virtual IEnumerator WaitForAnimation(Animation anim) {
		// It skips one frame before polling isPlaying, so the check begins on the next frame.
		yield return null;
		while (anim.isPlaying) {
			yield return null;
		}
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider collision) {
		if(PlayerPrefs.GetInt("armor",0) == 0){
			if(collision.gameObject.tag == "Player"){
				GameObject.Find("Player").animation.PlayQueued("anim_player3",QueueMode.CompleteOthers);
				yield return StartCoroutine(WaitForAnimation(GameObject.Find("Player").animation));
				Application.LoadLevel(Application.loadedLevel);
				Menu.gameMode = false;
			}
		}
	}
}
