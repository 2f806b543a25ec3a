/*
 * The speed pickup records the speed flag on player contact, sets the ball speed to 50 and removes
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class SfspeedTrigger : MonoBehaviour {
	public virtual void OnTriggerEnter(Collider collision) {
		if(collision.gameObject.tag == "Player"){
			PlayerPrefs.SetInt("speed",1);
			// The speed animation is skipped while the bomb flag is set.
			if(PlayerPrefs.GetInt("bomb",0) == 0) GameObject.Find("Player").animation.PlayQueued("anim_player4",QueueMode.CompleteOthers);
			BallController.ballspeed = 50;
			Destroy(gameObject);
		}
	}
}
