using System;
using UnityEngine;

/// <summary>
/// The touch controls' state on "MobileInput", set by the touch layer. The press flags (aim, jump,
/// sit_car, camera, weapon_next, weapon_previous, weapon_buy, buyHeal, fire_down) hold for the
/// frame of a press; the others hold while pressed.
/// </summary>
[Serializable]
public class InputManager : MonoBehaviour
{
	public bool aim;
	public bool jump;
	public bool sit_car;
	public bool camera;
	public bool weapon_next;
	public bool weapon_previous;
	public bool weapon_buy;
	public bool buyHeal;
	public bool fire_down;
	public bool fire;
	public bool run;
	public bool car_forward;
	public bool car_back;
	public bool car_left;
	public bool car_right;
	public bool pause;
	public Vector2 movement;
	public int money_bonus;
	public int language_num;
	public Button houseBuyButton;
	public Button houseSaveButton;
	public Button backCameraButton;
	public Button backCameraButton2;
	public gui_label label_2;
	public gui_label label_3;
	public gui_label label_4;
	public gui_label money;
	public gui_label money_add;
	public Transform man_control;
	public Transform car_control;
	public Transform weapon_shop;

	public virtual void LateUpdate()
	{
		aim = jump = sit_car = camera = weapon_next = weapon_previous = weapon_buy = buyHeal = fire_down = false;
	}
}
