/*
 * On Player contact, saves the next level as Level (0 after 35), raises MAXLevel if exceeded,
 * stores levelsec as this level's TimeLevel when lower, then resets the timer and loads scene 0.
 */
using System;

using UnityEngine;

[Serializable]
public class FinishTrigger : MonoBehaviour
{
	public virtual  void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			int maxlev = 35;
			int userlev = Menu.userlevel + 1;
			if(userlev > maxlev)
			{
				userlev = 0;
			}
			PlayerPrefs.SetInt("Level", userlev);
			if(PlayerPrefs.GetInt("MAXLevel", 0) < userlev)
			{
				PlayerPrefs.SetInt("MAXLevel", userlev);
			}
			if(Menu.levelsec < PlayerPrefs.GetInt("TimeLevel" + Menu.userlevel, 100000))
			{
				PlayerPrefs.SetInt("TimeLevel" + Menu.userlevel, (int)Menu.levelsec);
			}
			Menu.levelsec = 0;
			Application.LoadLevel(0);
			Menu.gameMode = false;
		}
	}
}
