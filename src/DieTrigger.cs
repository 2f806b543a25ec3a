/*
 * On Player contact, reloads the current scene and clears Menu.gameMode.
 */
using System;

using UnityEngine;

[Serializable]
public class DieTrigger : MonoBehaviour
{
	public virtual  void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			Application.LoadLevel(Application.loadedLevel);
			Menu.gameMode = false;
		}
	}
}
