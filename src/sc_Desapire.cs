/*
 * Hides lanterns about 15 seconds after they hit this object. OnCollisionEnter stamps each lantern
 * found in game_sc.lanternsList with the running timer, and Update, once timerBool is set,
 * advances that timer and deactivates entries older than 15 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

[Serializable]
public class sc_Desapire : MonoBehaviour
{
	public sc_game game_sc;
	public bool timerBool;
	public List<Transform> temp_lantern = new List<Transform>();
	/// <summary>
	/// Hit time for the temp_lantern entry at the same index; both lists must be added to and
	/// removed from together.
	/// </summary>
	List<float> destroyTime  = new List<float>();
	public float translation;
	public float translationOld;

	public void Awake()
	{
		if(SceneManager.GetActiveScene().name != "Menu" && !game_sc) game_sc = (sc_game)GameObject.Find("Game").GetComponent(typeof(sc_game));
	}
	public void Update()
	{
		if(timerBool) DeleteTurnObjects();
	}
	public void OnCollisionEnter(Collision collision)
	{
		string tag = collision.gameObject.tag;
		if(tag =="Lantern")
		{
			List<Transform> list = game_sc.lanternsList;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].transform == collision.transform)
				{
					temp_lantern.Add(list[i].transform);
					destroyTime.Add(translation);
                    if (!timerBool) timerBool = true;
				}
			}
		}
	}
	public void DeleteTurnObjects()
	{
		translation += Time.deltaTime;

		if (destroyTime != null)
		{
			for (int i = 0; i < destroyTime.Count; i++)
			{
				if (destroyTime[i] != null)
				{
					if (translation - destroyTime[i] > 15)
					{
						if (temp_lantern[i] != null) temp_lantern[i].gameObject.SetActive(false);
						temp_lantern.RemoveAt(i);
						destroyTime.RemoveAt(i);
						// Steps back so the entry shifted into slot i is checked in this same
						// pass.
						i--;
					}
				}
			}
		}
		else
		{
			timerBool = false;
			translation = 0;
		}
	}
}
