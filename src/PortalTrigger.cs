/*
 * When the player touches the portal, it picks a random open maze cell and plays the portal
 * animation to its end, then removes the portal and moves the player to that cell.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PortalTrigger : MonoBehaviour {
	public Transform player;
	
	/// <summary>
	/// These statics are shared by every portal and hold the chosen cell and the current random
	/// try.
	/// </summary>
	[System.NonSerialized]
	public static int newpoz_i;
	[System.NonSerialized]
	public static int newpoz_j;
	[System.NonSerialized]
	public static int tmp_i;
	[System.NonSerialized]
	public static int tmp_j;
	
	public virtual IEnumerator WaitForAnimation(Animation anim) {
		yield return null;
		while (anim.isPlaying) {
			yield return null;
		}
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider collision) {
		if(collision.gameObject.tag == "Player"){
			newpoz_i = 0;
			newpoz_j = 0;
			// Zero column means "not found yet", so a free cell in column 0 is never chosen.
			while(newpoz_i == 0){
				tmp_i = Random.Range(0,Creator.width);
				tmp_j = Random.Range(0,Creator.height);
				// A maze value of 0 marks an open cell, and the loop keeps drawing until it finds
				// one.
				if(Creator.maze[tmp_i,tmp_j] == 0){
					newpoz_i = tmp_i;
					newpoz_j = tmp_j;
				}	
			}
			animation.PlayQueued("anim_portal",QueueMode.CompleteOthers);
			yield return StartCoroutine(WaitForAnimation(animation));
			
			Destroy(gameObject);
			// Each cell is 3 units wide from an origin at (1200, 900), so cell (2, 5) lands at x
			// 1206, z 915 at the player's current height.
			player.position = new Vector3(newpoz_i*3+1200, player.position.y, newpoz_j*3+900);
		}
	}
}
