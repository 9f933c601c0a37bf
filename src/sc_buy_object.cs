/*
 * Holds the data for an item that can be bought; price defaults to 100.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_buy_object : MonoBehaviour
{
	public int price;
	public string _name;
	public int num;
	public bool armor;
	public bool parachute;
	public bool health;

	public sc_buy_object()
	{
		price = 100;
	}
}
