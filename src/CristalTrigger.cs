/*
 * Counts Player pickups in Menu.levelcristal; at exactly three, moves finish to the spot Creator
 * uses for its finish area, then destroys this crystal.
 */
using System;

using UnityEngine;

[Serializable]
public class CristalTrigger : MonoBehaviour
{
	public Transform finish;
	
	public virtual  void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			Menu.levelcristal++;
			if(Menu.levelcristal == 3)
			{
				finish.position = new Vector3((Creator.width-1) * 3 + 1200, finish.position.y, Creator.height * 3 + 906.2f);
			}
			Destroy(this.gameObject);
		}
	}
}
