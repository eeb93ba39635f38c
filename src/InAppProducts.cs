/*
 * Holds the table of in-app product ids. The PRODUCT enum and the productID array list the
 * products in the same order, so a member's ordinal indexes its id. For example, REMOVE_ADS is
 * ordinal 4 and gives "obverio.clueword.remove_ads". InAppListeners sends the whole array in its
 * inventory queries and saves purchase indexes in the same order.
 */
using UnityEngine;

public class InAppProducts : MonoBehaviour {

	public enum PRODUCT {
	    
		ADD_HINT,
		ADD_UNLIMITED_HINT,
		ADD_REVEAL_ANSWERS,
		ADD_GROUP_1,
		REMOVE_ADS,
		
		ADD_HINT_2,
		ADD_HINT_3,
		ADD_HINT_4,
		ADD_HINT_5,
		
		ADD_GROUP_2,
		ADD_GROUP_3,
		ADD_GROUP_4,
		ADD_GROUP_5,
		ADD_GROUP_6,
		ADD_GROUP_7,
		ADD_GROUP_8,
		ADD_GROUP_9,
		ADD_GROUP_10,
		ADD_GROUP_11,
		ADD_GROUP_12,
		ADD_GROUP_13,
		ADD_GROUP_14,

		/// <summary>
		/// LAST is 22, one past the final product and equal to productID.Length, so it can stand
		/// for the product count.
		/// </summary>
		LAST
	}
	
	public static string[] productID = { "obverio.clueword.hint",
										"obverio.clueword.unlimitedhints",
										"obverio.clueword.answers",
										"obverio.clueword.addgroups_1",
										"obverio.clueword.remove_ads",
		
										"obverio.clueword.hint_2",
										"obverio.clueword.hint_3",
										"obverio.clueword.hint_4",
										"obverio.clueword.hint_5",
										
										"obverio.clueword.addgroups_2",
										"obverio.clueword.addgroups_3",
										"obverio.clueword.addgroups_4",
										"obverio.clueword.addgroups_5",
										"obverio.clueword.addgroups_6",
										"obverio.clueword.addgroups_7",
										"obverio.clueword.addgroups_8",
										"obverio.clueword.addgroups_9",
										"obverio.clueword.addgroups_10",
										"obverio.clueword.addgroups_11",
										"obverio.clueword.addgroups_12",
										"obverio.clueword.addgroups_13",
										"obverio.clueword.addgroups_14"
 	  										};

	
	public static int[] productID_index = new int[6];
	
	static InAppProducts instance = null;
	 
	public static InAppProducts Instance {
		
		get {
			
			return instance;

	    }
	    
		
	}
	
}
