/*
 * Runs a chain of missions kept as children of this object, named "Mission_0", "Mission_1" and so
 * on. The index saved under "mission2" picks the live child, and one second after Start
 * ActivateMissions enables that child alone and marks its collider on the minimap. Update waits
 * for the player, on foot or driving, to enter that collider, then ActivateMission starts the
 * mission's first event and shows the restart and help buttons. CreateObject tracks spawned
 * objects so that MissionComplate can remove them, advance or keep and save the index, and call
 * ActivateMissions again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class sc_missions : MonoBehaviour
{
	private Transform game_ob;
	private sc_game game_sc;
	private sc_player player_sc;
	public Transform player;
	public Transform _camera;
	public AudioClip sound_mc;
	public AudioClip sound_mf;
	public AudioClip sound_timer;
	public Button button_skip;
	public Button button_restart;
	public Button button_restrt_text;
	/// <summary>
	/// Everything spawned through CreateObject. MissionComplate cleans these up and then empties
	/// the list, and ActivateMission empties it when a mission starts.
	/// </summary>
	public List<Transform> objects = new List<Transform>();
	/// <summary>
	/// This is both a child index and part of the name "Mission_" + n in ActivateMissions, so the
	/// children's order must match their names.
	/// </summary>
	public int mission_num;
	public bool test;
	public gui_label label_timer;
	public gui_label label_0;
	public gui_label label_1;
	/// <summary>
	/// Only element 1 is read: language[0] is the success text and language[1] is the failure text.
	/// </summary>
	public ClassLanguage[] text_mc;
	public sc_object_death[] drugs;
	public Transform[] drug_points;
	private sc_mission mission_script;
	private Transform mission_transform;
	private Transform mission_collider;
	private Transform mission_points;
	private Transform point;
	private int condition_0;
	private float help_timer;
	private float misend_timer;
	private float timer;
	/// <summary>
	/// True from ActivateMission until MissionComplate. It stops the trigger check from starting
	/// the mission again and decides which buttons are shown.
	/// </summary>
	private bool activate;
	private bool help;
	private bool mission_end;
	private bool complete;
	/// <summary>
	/// Set by the restart button and cleared at the end of MissionComplate. While it is set,
	/// MissionEnd keeps its label hidden and cleanup moves leftover actors away.
	/// </summary>
	private bool have_to_restart;
	private string[] text;
	public string[] text_event;
	[UnityEngine.HideInInspector]public int[] weapon_type;
	
	public virtual void Start ()
	{
		// With test set, the mission_num from the inspector is used as it is.
		if (!test)
			mission_num = PlayerPrefs.GetInt("mission2");
		game_ob = GameObject.Find ("Game").transform;
		game_sc = ((sc_game)game_ob.GetComponent(typeof(sc_game)));
		player = game_sc.player;
		player_sc = ((sc_player)game_ob.GetComponent(typeof(sc_player)));
		// A new array is built on every Start, so any serialized values are replaced.
		weapon_type = new int[16];
		weapon_type[0] = 40;
		weapon_type[1] = 40;
		weapon_type[2] = 41;
		weapon_type[3] = 11;
		weapon_type[4] = 6;
		weapon_type[5] = 12;
		weapon_type[6] = 7;
		weapon_type[7] = 15;
		weapon_type[8] = 14;
		weapon_type[9] = 13;
		weapon_type[10] = 10;
		weapon_type[11] = 16;
		weapon_type[12] = 30;
		weapon_type[13] = 17;
		weapon_type[14] = 18;
		weapon_type[15] = 19;
		// Invoke finds AfterStart by its name string, so renaming that method stops missions from
		// loading, with no compile error.
		Invoke("AfterStart", 1);
    }


    public virtual void AfterStart ()
	{
		ActivateMissions();
	}


    public virtual void Update()
	{
		if(mission_collider && !activate && mission_collider.GetComponent<sc_trigger>().collision)
		{
			Transform entrant = mission_collider.GetComponent<sc_trigger>().collision;
			// A player driving a car touches the trigger with some part of the car, so the entrant
			// becomes the driver. For a car driven by someone else, the entrant stays the touching
			// part, which normally has no player sc_man, so nothing starts.
			if(entrant.root.GetComponent<sc_vehicle>() && entrant.root.GetComponent<sc_vehicle>().driver && entrant.root.GetComponent<sc_vehicle>().driver.GetComponent<sc_man>().player)
			entrant = entrant.root.GetComponent<sc_vehicle>().driver;
			else
			if(entrant.root.GetComponent<sc_man>())
			entrant = entrant.root;
			if(entrant.GetComponent<sc_man>() && entrant.GetComponent<sc_man>().player)
            {
                ActivateMission();
            }
		}
		
		if(activate)
        {
            // Each button is switched only when its state differs, so SetActive is not called
            // every frame.
            if (!button_restrt_text.gameObject.active)
			{
				button_restrt_text.gameObject.SetActive(true);
				button_restrt_text.enabled = true;
			}
            if (!button_restart.gameObject.active)
            {
                button_restart.gameObject.SetActive(true);
                button_restart.enabled = true;
            }

            if (button_restrt_text.IsDownPressed())
                DrawHelp(text_event);

            if (button_restart.IsDownPressed())
            {
                have_to_restart = true;
                // The restart is passed to the live mission child by message, which does nothing
                // if that child has no HotRestart method.
                this.transform.Find("Mission_" + mission_num).gameObject.SendMessage("HotRestart");
            }
        }
        else
        {
            if (button_restart.gameObject.active)
            {
                button_restart.gameObject.SetActive(false);
                button_restart.enabled = false;
            }
            if (button_restrt_text.gameObject.active)
            {
                button_restrt_text.gameObject.SetActive(false);
                button_restrt_text.enabled = false;
            }
        }


		
		if(help)
		{
			// text must have at least two entries, because index 1 is shown. label_0 hides again
			// once five seconds have passed.
			label_0.text = text[1];
			help_timer += Time.deltaTime;
			if(help_timer > 5)
			{
				label_0.gameObject.SetActive (false);
				help_timer = 0;
				help = false;
			}
		}
		
		if(mission_end)
		{
			if(complete)
			{
				label_1.text = text_mc[1].language[0];
				label_1.gui_style.normal.textColor = Color.green;
			}
			else
			{
				label_1.text = text_mc[1].language[1];
				label_1.gui_style.normal.textColor = Color.red;
			}
			misend_timer += Time.deltaTime;
			if(misend_timer > 5)
			{
				label_1.gameObject.SetActive (false);
				misend_timer = 0;
				mission_end = false;
			}
		}

		// Debug keys: M fails the mission and N completes it with 5000 money.
		if(Input.GetKeyUp (KeyCode.M))
			MissionComplate(false, 0, false, false);
		
		if(Input.GetKeyUp (KeyCode.N))
			MissionComplate(true, 5000, false, false);
	
		
	}

	public virtual void ActivateMission ()
	{
		game_sc.gameObject.SendMessage ("MissionIvent", "Mission "+mission_num);
		activate = true;
		objects.Clear ();
		// Removes the start marker that ActivateMissions placed on the collider.
		game_sc.DeleteMinimapObject(mission_collider, null);
		mission_script.SetEvent(0);
	}

	public virtual void ActivateMissions ()
	{
		for(int r = 0; r < transform.childCount; r++)
		{
			// If mission_num is not below childCount, every child is hidden. A child with no
			// events keeps its old active state and gets no marker.
			if(r == mission_num)
			{
				mission_transform = transform.FindChild("Mission_" + r).transform;
				mission_script = ((sc_mission)mission_transform.GetComponent(typeof(sc_mission)));
				mission_collider = mission_transform.FindChild("collider");
				mission_points = mission_transform.FindChild("points");
				if(mission_script.@event.Count > 0)
				{
					game_sc.CreateMinimapObject(0, mission_collider, mission_collider.position);
					transform.GetChild(r).gameObject.SetActive(true);
				}
			}
			else
			transform.GetChild(r).gameObject.SetActive(false);
		}
	}

	public virtual Transform CreateObject (Transform _object, Vector3 _pos, Vector3 _rot, int _minimap)
	{
		Transform created = (Transform)Instantiate(_object, _pos, Quaternion.Euler(_rot));
		// Only a positive _minimap adds a marker, and its value is passed on as the marker type.
		if(_minimap > 0)
		game_sc.CreateMinimapObject(_minimap, created, created.position);
		objects.Add(created);
		return created;
	}

	/// <summary>
	/// _skip advances and saves progress without money, sound or end message. _complete advances, pays
	/// money above zero and saves. A plain failure plays the fail sound, while a restart plays
	/// nothing.
	/// </summary>
	public virtual void MissionComplate (bool _complete, int _money, bool _skip, bool _restart)
	{
		// Moves the race flag's checkpoint onto its off point, whatever the outcome.
		player.GetComponent<sc_man>().player_sc.GetComponent<sc_spawner>().RaceFlag.GetComponent<sc_raceflag>().CheckPoint.transform.position = player.GetComponent<sc_man>().player_sc.GetComponent<sc_spawner>().RaceFlag.GetComponent<sc_raceflag>().OffPoint.transform.position;
		if(_skip)
		{
			mission_num ++;
			PlayerPrefs.SetInt("mission2", mission_num);
		}
		else
		if(_complete)
		{
			mission_num ++;
			if(_money>0)
			player_sc.MoneyAdd(_money);
			PlayerPrefs.SetInt("mission2", mission_num);
			if(sound_mc)
			AudioSource.PlayClipAtPoint(sound_mc, transform.position, 1f);
        }
		else
		if(!_restart && !_complete)
		{
			if(sound_mf)
			AudioSource.PlayClipAtPoint(sound_mf, transform.position, 1f);
        }
		game_sc.DeleteAllMinimapObject();
		
		ActivateMissions();

		// MissionEnd runs after ActivateMissions, so on success it reports the number before the
		// advance.
		if(!_skip && !_restart)
		MissionEnd(_complete);
		
		timer = 0;
		condition_0 = 0;
		point = null;
		
		activate = false;
		// Entries that were already destroyed are skipped. Men and vehicles are flagged dellete
		// instead of destroyed, and on a restart they are also moved to (10000, 10000, 1), except
		// for a vehicle the player is driving. Any other object is destroyed at once.
		for(int f = 0; f < objects.Count; f++)
		if(objects[f])
		if(objects[f].GetComponent<sc_man>())
		{
			if(!objects[f].GetComponent<sc_man>().death && objects[f].GetComponent<sc_man>().doing == "sit_vehicle")
			objects[f].GetComponent<sc_man>().GoOutVehicle();
			if(objects[f].GetComponent<sc_band>())
			objects[f].GetComponent<sc_band>().boss = null;
			
			objects[f].GetComponent<sc_man>().dellete = true;
			if(have_to_restart)objects[f].transform.position = new Vector3(10000, 10000, 1);
		}
		else
		if(objects[f].GetComponent<sc_vehicle>())
		{
			objects[f].GetComponent<sc_vehicle>().health_bar = false;
			objects[f].GetComponent<sc_vehicle>().dellete = true;
			if(have_to_restart)
			if(!objects[f].GetComponent<sc_vehicle>().driver || (objects[f].GetComponent<sc_vehicle>().driver && !objects[f].GetComponent<sc_vehicle>().driver.GetComponent<sc_man>().player))
			objects[f].transform.position = new Vector3(10000, 10000, 1);
        }
		else
		Destroy(objects[f].gameObject);
		
		
		mission_script.ClearEvents();
		
		objects.Clear();
		// Puts the player back in team 0 after the mission.
		player.GetComponent<sc_man>().team = 0;
		label_timer.enabled = false;
		if(have_to_restart)
		have_to_restart = false;
	}

	public virtual void MissionEnd (bool _complete)
	{
		if(!have_to_restart)
		label_1.gameObject.SetActive (true);
		complete = _complete;
		misend_timer = 0;
		mission_end = true;
		// Example: completing mission 3 raises mission_num to 4, so the message says "Mission 3".
		game_sc.gameObject.SendMessage("MissionCompleteEvent", "Mission "+(_complete ? mission_num - 1 : mission_num));
	}
	
	public virtual void DrawText (Vector2 _position, string _text, GUIStyle _style)
	{
		// Draws a black copy first and a white copy 4 pixels lower and to the right, giving a
		// shadow. It must run inside OnGUI, and it leaves GUI.color white.
		GUI.color = Color.black;
		GUI.Label (new Rect(_position.x, _position.y, 100, 100), _text, _style);
		GUI.color = Color.white;
		GUI.Label (new Rect(_position.x+4, _position.y+4, 100, 100), _text, _style);
	}
	
	public virtual void DrawHelp (string[] _text)
	{
		text = _text;
		label_0.gameObject.SetActive (true);
		help_timer = 0;
		help = true;
	}
	
	public virtual void Main() {}
}
