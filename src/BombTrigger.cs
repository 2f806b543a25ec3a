/*
 * On Player contact, destroys this bomb, sets PlayerPrefs "bomb" to 1 and immediately plays the
 * Player's anim_player1 animation.
 */
using System;

using UnityEngine;

[Serializable]
public class BombTrigger : MonoBehaviour
{
	public virtual  void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			Destroy(this.gameObject);
			PlayerPrefs.SetInt("bomb", 1);
			GameObject.Find("Player").animation.PlayQueued("anim_player1", QueueMode.PlayNow); //activated exploded player
		}
	}
}
