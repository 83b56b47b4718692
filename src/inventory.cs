/*
 * Tracks one upgrade level for a weapon stat in PlayerPrefs, shows it as a fill bar with the next
 * upgrade price, and spends coins from "total_coins" to raise it. Awake seeds the level before
 * OnEnable calls fill_bar. fill_bar also caches the next level, which upgrade_pressed saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour {

	public   string inventory_name; 
	public   int weapon_number= 1; 
	 public  int initial_value= 1 ; 
	 public  int final_value = 3;
	 public   Text upgrade_price_text;
	 public   GameObject upgrade_btn; 
	public   GameObject not_enough_coinobj;
	public int[] upgrade_prices;
	public  Image bar_image;
	/// <summary>
	/// Built in Awake: weapon_number 2 and inventory_name "damage" give "weapon_2_damage".
	/// </summary>
	string upgrade_key;
	/// <summary>
	/// One above the stored level, or the stored level itself once it has reached final_value.
	/// </summary>
	int next_invent_no;



	void Awake()
	{
					upgrade_key="weapon_" + weapon_number + "_" + inventory_name;
					// The level is seeded before OnEnable runs fill_bar, so a first run shows
					// initial_value.
					set_player_prefs ();

	}

	void Start () {
		

		
		

	}

	void OnEnable()
	{

		
		fill_bar ();

		
	}

	public void set_player_prefs()
	{
		if(!PlayerPrefs.HasKey(upgrade_key))
		{
			PlayerPrefs.SetInt(upgrade_key,initial_value);
		}



	}

	public void activate_blips()
	{
		



		int current_value= PlayerPrefs.GetInt(upgrade_key);


		if(current_value<final_value)
		{
			upgrade_btn.SetActive(true);
			current_value++;
			upgrade_price_text.text = upgrade_prices[current_value].ToString();
		}
		else
		{
			upgrade_btn.SetActive(false);
			upgrade_price_text.text = string.Empty;
		}

				next_invent_no = current_value;
	}

	public void fill_bar()
	{



		int current_value= PlayerPrefs.GetInt(upgrade_key);





		// Each level fills a fifth of the bar, so level 3 gives 0.6.
		float fill_amount = current_value*0.2f;
		bar_image.fillAmount = fill_amount;

		if(current_value<final_value)
		{
			upgrade_btn.SetActive(true);
			current_value++;
			// upgrade_prices must be longer than final_value: at level 2 of 3, this reads index 3.
			upgrade_price_text.text = upgrade_prices[current_value].ToString();
		}
		else
		{
			upgrade_btn.SetActive(false);
			upgrade_price_text.text = string.Empty;
		}

		next_invent_no = current_value;



	}

	public void upgrade_pressed()
	{



		int total_coins=PlayerPrefs.GetInt("total_coins",0);
		// The price is read back from the label that fill_bar wrote.
		int price = int.Parse (upgrade_price_text.text);

		if( total_coins>= price)
		{
			PlayerPrefs.SetInt(upgrade_key, next_invent_no);
			 print ("next invent number is " + next_invent_no);
			// fill_bar redraws the bar and price for the saved level and moves next_invent_no up
			// again.
			fill_bar();
			total_coins -= price;
			PlayerPrefs.SetInt("total_coins",total_coins);

			// sends the info to weapon selection panel to refresh data of coins and game data
			GameObject main_pan=transform.root.gameObject;
			GameObject weapon_selection=main_pan.transform.Find("Weapon_Selection").gameObject;
			weapon_selection.SendMessage("show_total_coins");




		}

		else
		{
			if(not_enough_coinobj !=null)
				not_enough_coinobj.SetActive(true);

		}





	}


}
