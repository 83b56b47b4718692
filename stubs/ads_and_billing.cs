// Stand-in for the ad and billing service, on the object tagged "ads_obj". It shows no ad and
// answers every purchase unpaid: nothing is credited, and nothing can make it answer paid.
using UnityEngine;

public class ads_and_billing : MonoBehaviour {
	void start_ad () { print ("ads: no ad shown (stand-in)"); }
	void buy_remove_ads () { refuse ("remove ads"); }
	void get_values_of_coins () { print ("billing: no coin values from the store (stand-in)"); }
	void buy_cash_pack_1 () { refuse ("cash pack 1"); }
	void buy_cash_pack_2 () { refuse ("cash pack 2"); }
	void buy_cash_pack_3 () { refuse ("cash pack 3"); }
	void buy_cash_pack_4 () { refuse ("cash pack 4"); }
	void buy_cash_pack_5 () { refuse ("cash pack 5"); }

	// No purchase is ever answered, so the caller is only named.
	void get_callback_gameobject (GameObject caller) {
		print ("billing: answers go to " + caller.name);
	}

	void refuse (string item) { print ("billing: " + item + " refused, unpaid; nothing credited"); }
}
