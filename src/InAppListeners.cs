/*
 * Connects Google in-app billing events to the store panel and to saved game progress. Awake
 * initializes the InAppStore on the same GameObject, and Start then asks for inventory on every id
 * in InAppProducts.productID. The answer comes back through the static GoogleIABManager events,
 * which OnEnable and OnDisable subscribe to and unsubscribe from in matching pairs. A successful
 * inventory query passes its results to the store. A successful purchase is turned into a numeric
 * index, saved through StageInfo, and followed by another inventory query. A failed query shows a
 * dialog and disables the store's purchase buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InAppListeners : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and shared by the handlers: they pass inventory results to it and read its
	/// restoreItemsInProgress flag.
	/// </summary>
	private InAppStore appStore;
	
	// Use this for initialization
	void Awake () {
		
		// Awake runs before Start, so the store is initialized before the inventory query is sent.
		appStore = gameObject.GetComponent<InAppStore>();
		
		if (appStore == null) {
			
			print ("***** appStore NOT SET!");
		}
		
		appStore.InitStore();
	}
	
	void Start () {
		
		// The query is asynchronous; its result arrives later through queryInventorySucceededEvent
		// or queryInventoryFailedEvent.
		GoogleIAB.queryInventory( InAppProducts.productID );
	}
	
	
	#region LISTENERS
	
	void OnEnable() {
		
		// The events are static, so without the matching removals in OnDisable they would keep
		// calling into this component after it is disabled or destroyed.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;	
	}
	
	
	void OnDisable() {
		
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	#endregion
	
	
	#region PURCHASE FUNCTIONS
	
	void billingSupportedEvent() {
		
		Debug.Log( "billingSupportedEvent" );

	}
	
	
	void billingNotSupportedEvent( string error ) {
		
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		
		// Both lists go to DisplayStorePrices unchanged.
		appStore.DisplayStorePrices( purchases, skus );
		
		Debug.Log("queryInventorySucceededEvent");
		
	}
	
	
	void queryInventoryFailedEvent( string error ) {
		
		Debug.Log( "queryInventoryFailedEvent: " + error );
		
		// An inventory failure is the only event here that the player sees; every other failure is
		// only logged.
		Handle_ErrorMessage();
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
		
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		
	}
	
	// CALLED BY PURCHASE PROCESS IF SUCCESSFUL PURCHASE***
	public void purchaseSucceededEvent( GooglePurchase purchase ) {
		
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		
		StageInfo stageInfo;
		
		// StageInfo is found by object name on each purchase. If the object is missing, stageInfo
		// stays null, and the purchase is logged as not saved instead of throwing.
		GameObject obj = GameObject.Find ("LoadStageInfo");
		
		if ( obj == null ) {
		
			print ("*** COULD NOT GET STAGE INFO SCRIPT!");
		}
		
		stageInfo = ( obj != null ) ? obj.GetComponent<StageInfo>() : null;
		
		// -1 marks an unknown product. Each id maps to its position in InAppProducts.productID,
		// which is also the ordinal of the matching PRODUCT member. For example,
		// "obverio.clueword.hint_2" sits at index 5, so the_purchase becomes 5. The ids are all
		// different, so at most one comparison matches and the order of the ifs does not matter.
		int the_purchase = -1;
		
		if ( purchase.productId == "obverio.clueword.remove_ads" ) the_purchase = 4;
			
		if ( purchase.productId == "obverio.clueword.hint" ) the_purchase = 0;
		
		if ( purchase.productId == "obverio.clueword.hint_2" ) the_purchase = 5;
		if ( purchase.productId == "obverio.clueword.hint_3" ) the_purchase = 6;
		if ( purchase.productId == "obverio.clueword.hint_4" ) the_purchase = 7;
		if ( purchase.productId == "obverio.clueword.hint_5" ) the_purchase = 8;
		
		if ( purchase.productId == "obverio.clueword.unlimitedhints" ) the_purchase = 1;
		if ( purchase.productId == "obverio.clueword.answers" ) the_purchase = 2;
		
		if ( purchase.productId == "obverio.clueword.addgroups_1" ) the_purchase = 3;
		if ( purchase.productId == "obverio.clueword.addgroups_2" ) the_purchase = 9;
		if ( purchase.productId == "obverio.clueword.addgroups_3" ) the_purchase = 10;
		if ( purchase.productId == "obverio.clueword.addgroups_4" ) the_purchase = 11;
		if ( purchase.productId == "obverio.clueword.addgroups_5" ) the_purchase = 12;
		if ( purchase.productId == "obverio.clueword.addgroups_6" ) the_purchase = 13;
		if ( purchase.productId == "obverio.clueword.addgroups_7" ) the_purchase = 14;
		if ( purchase.productId == "obverio.clueword.addgroups_8" ) the_purchase = 15;
		if ( purchase.productId == "obverio.clueword.addgroups_9" ) the_purchase = 16;
		if ( purchase.productId == "obverio.clueword.addgroups_10" ) the_purchase = 17;
		if ( purchase.productId == "obverio.clueword.addgroups_11" ) the_purchase = 18;
		if ( purchase.productId == "obverio.clueword.addgroups_12" ) the_purchase = 19;
		if ( purchase.productId == "obverio.clueword.addgroups_13" ) the_purchase = 20;
		if ( purchase.productId == "obverio.clueword.addgroups_14" ) the_purchase = 21;
		
		// An unknown id stops here: nothing is saved and no new query is sent.
		if ( the_purchase == -1 ) {
			
			print ( "*** COULD NOT FIND PURCHASE: " + purchase.productId );
			
			return;
		}
	
		if ( stageInfo != null ) {
			
			stageInfo.SavePurchase( the_purchase );
		}
		
		else {
			
			print ( "*** COULD NOT SAVE PURCHASE: " + purchase.productId );
		}
		
		// While the store's restore flag is set, no query is sent, so restoring several items does
		// not trigger one inventory request per item. Otherwise the refreshed inventory comes back
		// through queryInventorySucceededEvent.
		if ( !appStore.restoreItemsInProgress )
			
			GoogleIAB.queryInventory( InAppProducts.productID );
		
	} // end purchaseSucceded
	
	
	void purchaseFailedEvent( string error, int response ) {
		
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
		
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
		
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		
	}
	
	
	void consumePurchaseFailedEvent( string error ) {
		
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		
	}

	#endregion
	
	
	void Handle_ErrorMessage () {
		
		GameObject panel_Canvas = GameObject.Find("Canvas");
		
		// INSTANTIATE DIALOG BOX INTO "Canvas" CONTAINER - *** NO PARENT
		GameObject display_dialog = ( GameObject ) Instantiate ( Resources.Load ("Dialog Box") );
		
		// Passing false keeps the dialog's own local layout values instead of its world position,
		// so it sits in the Canvas as designed.
		display_dialog.transform.SetParent (panel_Canvas.transform, false );
		
		display_dialog.name = "Dialog Box - Store Error";
		
		// Sets the title, the message and the left button's text; the final argument is passed as
		// null.
		display_dialog.GetComponent<DialogBoxScript>().InitDialogBox ( "Store Unavailable", "Store could not be loaded at this moment.\n\nTry again later!!", "Bummer! :-(", null );
		
		display_dialog.GetComponent<DialogBoxScript>().button_l.onClick.AddListener( () => {

			// IGNORE - BYPASS APP STORE ***
			
		});

		
		// The store panel is also found by name; a missing panel or a missing InAppStore script is
		// only logged, and the dialog stays up either way.
		GameObject obj = GameObject.Find ("Panel_Store");
		
		if ( obj != null ) {
			
			InAppStore inAppStore = obj.GetComponent<InAppStore>();
			
			if ( inAppStore != null ) {
			
				inAppStore.DisablePurchaseButtons();
			}
			
			else {
				
				print ( "***** COULD NOT FIND - InAppStore SCRIPT " );
			}
		}
			
		else {
			
			print ( "***** COULD NOT FIND - Panel_Store " );
		}
		
	} // end Handle_ErrorMessage
	
	
	void Display_StoreUnavailable () {
		
	} // end Display_StoreUnavailable
	
	
	void Handle_ErrorMessage_Restore () {
		
	} // end Handle_ErrorMessage_Restore
	
	
}
