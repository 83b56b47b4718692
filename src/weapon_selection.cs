/*
 * Drives a weapon-picking panel that shows one gun and its blip at a time, unlocks guns for coins,
 * and copies the chosen gun's clip size, damage and zoom from PlayerPrefs into game_data. OnEnable
 * refreshes every show_values label, shows the weapon that game_data holds, and then writes that
 * weapon's stats back. current_weapon is the shared index that the browse, buy and stat methods
 * all use. The loops start at 1, so element 0 of guns is never touched.
 */
using UnityEngine;
using UnityEngine.UI;

public class weapon_selection : MonoBehaviour {

	/// <summary>
	/// prev_weapon_btn_click wraps to this number, so guns and guns_activated_blip need at least
	/// total_weapons + 1 entries.
	/// </summary>
	int total_weapons= 3;

	int current_weapon;

	public GameObject[] guns ;

	public GameObject[] guns_activated_blip;


	public GameObject header_panel ;

	public GameObject not_enough_coinobj;

	public GameObject level_sel_panel;

	public GameObject store_panel;

	  public GameObject loading_panel;
	   int rpg_weapon_no = 5 ;

	public static bool is_weapon_selection = false;
	// Use this for initialization

	void Awake()
	{

		// The unlock flag for weapon 5 is set only when it is missing, so a stored value is kept.
		if(!PlayerPrefs.HasKey("weapons_unlocked_" + rpg_weapon_no))
		{

				PlayerPrefs.SetInt("weapons_unlocked_" + rpg_weapon_no,1);

		}


	}


	

	void OnEnable()
	{

		show_total_coins ();

		activate_weapon ();

		set_game_data_values ();
		
	}

	public void activate_weapon()
	{

		int new_weapon = game_data.Instance.get_ist_weapon_no ();


		// Every gun and blip except the one matching new_weapon is turned off.
		for (int i = 1; i<guns.Length;i++) {
		
		
			if(i==new_weapon)
			{
				if(new_weapon<guns.Length)
				{
				guns[new_weapon].SetActive(true);

				guns_activated_blip[new_weapon].SetActive(true);
				}
				else
				{
					new_weapon = 1;					guns[new_weapon].SetActive(true);

					guns_activated_blip[new_weapon].SetActive(true);
					Debug.Log("guns number is wrongly selected");
				}
			}

			else 
			{


				guns[i].SetActive(false);
				guns_activated_blip[i].SetActive(false);
				
			}
		}

		current_weapon = new_weapon;
		
	}




			public void disable_all()
			{
				for (int i = 1; i<guns.Length;i++) {

					if(guns[i]!=null)
						guns[i].SetActive(false);
				}
			}



	/// <summary>
	/// The currently shown gun is hidden before the switch, and wep_no must index both arrays.
	/// </summary>
	public void next_weapon_btn_click( int wep_no)
	{
		guns [current_weapon].SetActive (false);
		guns_activated_blip [current_weapon].SetActive (false);
		current_weapon = wep_no;
		if (current_weapon > total_weapons) {
		}



		guns [current_weapon].SetActive (true);
		
		guns_activated_blip [current_weapon].SetActive (true);


		Camera.main.SendMessage ("Click");

	}




	public void prev_weapon_btn_click()
	{
		guns [current_weapon].SetActive (false);
		guns_activated_blip [current_weapon].SetActive (false);
		// Steps back one and wraps around: from 1 it goes to total_weapons, which is 3.
		current_weapon--;
		if (current_weapon <= 0) {
			current_weapon = total_weapons;
		}
		guns [current_weapon].SetActive (true);
		guns_activated_blip [current_weapon].SetActive (true);



		Camera.main.SendMessage ("Click");




	}



	public void show_total_coins()
	{


		// Each show_values object in the scene re-reads its value. inventory reaches this method
		// through SendMessage after an upgrade.
		show_values [] coin_labels =(show_values []) FindObjectsOfType(typeof(show_values));


		foreach(show_values label in coin_labels)
		{
			label.show();
		}
	}

	public void buy_weapon(Text coins_req)
	{

		int total_coins=PlayerPrefs.GetInt("total_coins",0);
		// The passed label must hold a plain integer.
		int price = int.Parse (coins_req.text);

		if( total_coins>= price)
		{

			// Unlocks the gun being browsed and makes it game_data's choice. disable_all and
			// activate_weapon then redraw the panel from that choice.
			PlayerPrefs.SetInt("weapons_unlocked_" + current_weapon.ToString(),1);

			game_data.Instance.set_ist_weapon_no(current_weapon);

			disable_all();

			activate_weapon();
			total_coins -= price;
			PlayerPrefs.SetInt("total_coins",total_coins);
			show_total_coins();

		}

		else
		{

			if(not_enough_coinobj !=null)
				not_enough_coinobj.SetActive(true);

		}



		Camera.main.SendMessage ("Click");

	}

	public void set_game_data_values()
	{
		game_data.Instance.set_ist_weapon_no(current_weapon);
		// Reads keys such as "weapon_2_clipsize". A missing key reads as 0.
		game_data.Instance.ist_clip_size = PlayerPrefs.GetInt ("weapon_" + current_weapon.ToString () + "_clipsize" );
		game_data.Instance.ist_damage = PlayerPrefs.GetInt ("weapon_" + current_weapon.ToString () + "_damage");
		game_data.Instance.zoom = PlayerPrefs.GetInt ("weapon_" + current_weapon.ToString () + "_zoom");

	}

	public void next_pressed()
	{
		// Stats are copied before the panel is hidden, so the store panel gets the gun last shown.
		set_game_data_values();
		gameObject.SetActive (false);
		store_panel.SetActive (true);
		
		Camera.main.SendMessage ("Click");
	}



	public void back_pressed()
	{
		gameObject.SetActive (false);
		level_sel_panel.SetActive (true);
		
		Camera.main.SendMessage ("Click");
	}

	public void rate_us_pressed()
	{
		
		
		Application.OpenURL(links.rate_us_link);
		
		Camera.main.SendMessage ("Click");
		
	}



	public void play_btn_pressed()
	{
		// The current gun's stats go into game_data before loading starts.
		set_game_data_values ();
		loading_panel.SetActive (true);// contains logic for loading next scene.
		header_panel.SetActive (false);
		loading_panel.SendMessage("start_loading","1");
		gameObject.SetActive (false);



	}

	

}
