/*
 * Runs the in-app store panel for Google Play billing: it starts the billing plugin, fills price
 * labels from the queried SKU list, opens confirmation dialogs, starts purchases and restores
 * owned items. Ownership comes from a GamePurchases record read through a StageInfo component, and
 * SetPurchasedGroups copies it into the private flags whenever prices are shown or a restore is
 * confirmed. Hints and level groups are sold as ordered tiers, and only the first unowned tier of
 * each is priced and offered. InAppProducts.productID_index links each button slot to a position
 * in skuList, so DisplayStorePrices must run before any purchase dialog or restore.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The int given to buttonPressedAction is a slot in InAppProducts.productID_index:
/// DisplayStorePrices fills slot 0 for the current hint tier, 1 for unlimited hints, 2 for reveal
/// answers, 3 for the current group tier and 4 for remove ads, while the value 5 means restore.
/// </summary>
public class InAppStore : MonoBehaviour
{
	// Array of button references, visible on all devices.
	// These are the buttons that you can interact with when the app is running.
	// They are drawn as non-clickable until the pricing information has been returned from the Google server.
	public Button b_addHint;
	/// <summary>
	/// Awake disables all six buttons, DisplayStorePrices enables them and then disables those
	/// whose item is owned, and DisablePurchaseButtons disables them all again.
	/// </summary>
	public Button b_addUnlimitedHint;
	public Button b_addGroup;
	public Button b_revealAnswers;
	public Button b_removeAds;
	public Button b_restore;
	
	// Array of text labels to display what each item costs
	public Text t_price_hint;					
	/// <summary>
	/// Each label reads "-" after InitStore, the store's price string after DisplayStorePrices and
	/// "?" after DisablePurchaseButtons.
	/// </summary>
	public Text t_price_hintUnlimited;
	public Text t_price_levels;
	public Text t_price_revealAnswers;
	public Text t_price_removeAds;
	
	// Array of alternative button labels to be displayed when an item is already purchased
	public Image img_obtained_hint;
	/// <summary>
	/// Activated in place of the price label, which is deactivated, once the item is owned; for
	/// hints and groups that means every tier is owned.
	/// </summary>
	public Image img_obtained_hintUnlimited;
	public Image img_obtained_levels;
	public Image img_obtained_revealAnswers;
	public Image img_obtained_removeAds;
	
	// Array of spinning images to indicate that a product label is loading
	public Image img_loading_hints;
	/// <summary>
	/// DisplayStorePrices and DisablePurchaseButtons both hide these, and no method in this class
	/// activates them.
	/// </summary>
	public Image img_loading_hintUnlimited;
	public Image img_loading_levels;
	public Image img_loading_revealAnswers;
	public Image img_loading_removeAds;
	
	// Graphics to be used within the dialog box
	public Sprite img_button_ok;
	/// <summary>
	/// The purchase and cancel sprites decorate the two buttons of the purchase dialog, and the ok
	/// sprite decorates the single button of the restore dialog.
	/// </summary>
	public Sprite img_button_purchase;
	public Sprite img_button_cancel;
		
	// Store flags for group purchases  
	private bool group_1_purchased = false;
	/// <summary>
	/// Tier flags copied from GamePurchases. The first false flag decides which group product
	/// DisplayStorePrices prices, and buying tier n through ItemHasBeenPurchased sets tiers 1 to n
	/// together.
	/// </summary>
	private bool group_2_purchased = false;
	private bool group_3_purchased = false;
	private bool group_4_purchased = false;
	private bool group_5_purchased = false;
	private bool group_6_purchased = false;
	private bool group_7_purchased = false;
	private bool group_8_purchased = false;
	private bool group_9_purchased = false;
	private bool group_10_purchased = false;
	private bool group_11_purchased = false;
	private bool group_12_purchased = false;
	private bool group_13_purchased = false;
	private bool group_14_purchased = false;
	
	// Store flags for hint purchases
	private bool hints_1_purchased = false;
	/// <summary>
	/// Hint tiers are priced like the group tiers, but buying one sets only its own flag. When
	/// hints_unlimited_purchased is true it overrides all of them on screen.
	/// </summary>
	private bool hints_2_purchased = false;
	private bool hints_3_purchased = false;
	private bool hints_4_purchased = false;
	private bool hints_5_purchased = false;
	private bool hints_unlimited_purchased = false;
	
	// Store flag for reveal answers purchase
	private bool reveal_answers_purchased = false;
	
	// Store flag for remove ads purchase
	private bool removeAds_purchased = false;
	
	// Store all of the Google prices that are returned from the server
	private List<GooglePurchase> purchasedList;
	/// <summary>
	/// Both lists stay null until DisplayStorePrices stores them, and Purchase,
	/// SetProductInformation and Handle_RestorePurchases index into them. Values kept in
	/// productID_index are positions in skuList, not positions in productID.
	/// </summary>
	private List<GoogleSkuInfo> skuList;
	
	// Store general into about each product
	private string prod_Title   = "title";
	/// <summary>
	/// These defaults remain until SetProductInformation overwrites all three from a SKU. Only the
	/// title and description are passed to the dialog.
	/// </summary>
	private string prod_Description = "description";
	private string prod_Price = "price";
	
	/// <summary>
	/// True only while Handle_RestorePurchases re-sends owned purchases to purchaseSucceededEvent,
	/// so code running inside that call can tell a restore from a fresh purchase.
	/// </summary>
	public bool restoreItemsInProgress = false;
	
	/// <summary>
	/// Checks the Inspector references, printing a line for each missing one, then disables the
	/// buttons. Those printed checks do not stop execution.
	/// </summary>
	public void Awake()
	{	
		if(b_addHint == null){ print("***** b_addHint NOT SET!"); }
		if(b_addUnlimitedHint == null){ print("***** b_addUnlimitedHint NOT SET!"); }
		if(b_addGroup == null){ print("***** b_addGroup NOT SET!"); }
		if(b_revealAnswers == null){ print("***** b_revealAnswers NOT SET!"); }
		if(b_removeAds == null){ print("***** b_removeAds NOT SET!"); }
		if(b_restore == null){ print("***** b_restore NOT SET!"); }
		
		if(t_price_hint == null){ print("***** t_price_hint NOT SET!"); }
		if(t_price_hintUnlimited == null){ print("***** t_price_hintUnlimited NOT SET!"); }
		if(t_price_levels == null){ print("***** t_price_levels NOT SET!"); }
		if(t_price_revealAnswers == null){ print("***** t_price_revealAnswers NOT SET!"); }
		if(t_price_removeAds == null){ print("***** t_price_removeAds NOT SET!"); }
		
		if(img_obtained_hint == null){ print("***** img_obtained_hint NOT SET!"); }
		if(img_obtained_hintUnlimited == null){ print("***** img_obtained_hintUnlimited NOT SET!"); }
		if(img_obtained_levels == null){ print( "***** img_obtained_levels NOT SET!"); }
		
		if(img_loading_revealAnswers == null){ print("***** img_loading_revealAnswers NOT SET!"); }
		if(img_loading_removeAds == null){ print("***** img_loading_removeAds NOT SET!"); }
		
		b_addHint.interactable = false;
		b_addUnlimitedHint.interactable = false;
		b_addGroup.interactable = false;
		b_revealAnswers.interactable = false;
		b_removeAds.interactable = false;
		b_restore.interactable = false;
	}
	
	/// <summary>
	/// Makes sure one LetterSplash object exists by reusing the one found by name or loading it
	/// from Resources.
	/// </summary>
	public void Start()
	{
		GameObject go_splash = GameObject.Find("LetterSplash");
		if(go_splash == null)
		{
			go_splash = (GameObject)Instantiate(Resources.Load("LetterSplash"));
			if(go_splash != null)
			{
				// Unity appends "(Clone)" to instantiated names. Renaming lets the next
				// Find("LetterSplash") match this object, so a second copy is not created.
				go_splash.name  = "LetterSplash";		
			}	
		}
	}
	
	/// <summary>
	/// Resets the store display to its not-loaded state and starts the billing plugin with the
	/// public key. No prices are loaded here, so the labels keep "-" until DisplayStorePrices runs.
	/// </summary>
	public void InitStore()
	{
		t_price_hint.text = t_price_hintUnlimited.text = t_price_removeAds.text = t_price_revealAnswers.text = t_price_levels.text = "-";
				
		img_obtained_hint.gameObject.SetActive(false);
		img_obtained_levels.gameObject.SetActive(false);
		img_obtained_hintUnlimited.gameObject.SetActive(false);
		img_obtained_revealAnswers.gameObject.SetActive(false);
		img_obtained_removeAds.gameObject.SetActive(false);
			
		var key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		GoogleIAB.init(key);
	}
	
	/// <summary>
	/// Starts a coroutine, so the dialog or restore begins after a short delay rather than inside
	/// the click handler.
	/// </summary>
	public void buttonPressedAction(int buttonID)
	{
		StartCoroutine(DisplayDialogBox_Product(buttonID));
	}

	/// <summary>
	/// Takes the owned purchases and the SKU details returned by the store, stores both lists for
	/// later calls and refreshes the ownership flags. It then walks the SKUs, writing each matching
	/// price into its label and recording the SKU's list position in productID_index. If list_skus
	/// is empty the loop never runs: the buttons stay enabled and the labels keep their earlier
	/// text.
	/// </summary>
	public void DisplayStorePrices(List<GooglePurchase> list_purchased, List<GoogleSkuInfo> list_skus)
	{ 
		b_addHint.interactable = true;
		b_addUnlimitedHint.interactable = true;
		b_addGroup.interactable = true;
		b_revealAnswers.interactable = true;
		b_removeAds.interactable = true;
		b_restore.interactable = true;
		
		purchasedList = list_purchased;
		skuList = list_skus;
		
		int numSKUs = list_skus.Count;
		// The flags are read back from the saved GamePurchases here, so any flag set by
		// ItemHasBeenPurchased but not saved there is replaced.
		SetPurchasedGroups();
		
		img_loading_hints.gameObject.SetActive(false);
		img_loading_levels.gameObject.SetActive(false);
		img_loading_revealAnswers.gameObject.SetActive(false);
		img_loading_hintUnlimited.gameObject.SetActive(false);
		img_loading_removeAds.gameObject.SetActive(false);
		
		// Every SKU is tested against every item. The owned branches below do not depend on the
		// SKU, so they simply repeat on each pass.
		for(int i=0; i < numSKUs; i++)
		{
			string thisProductId = list_skus[i].productId;
			
			// If "Remove Advertisments" item has not been purchased...
			if(removeAds_purchased == false)
			{
				// ..else, go ahead and display the cost of the item for purchase....
				if(thisProductId == InAppProducts.productID[ 4 ]){
					t_price_removeAds.text = list_skus[i].price;
					InAppProducts.productID_index[4] = i;
				}
			}
			// ...else if item purchased, go ahead and remove button from display...
			else{
				
				b_removeAds.interactable = false;
				img_obtained_removeAds.gameObject.SetActive(true);
				t_price_removeAds.gameObject.SetActive(false);
			}	
			
			// If "Unlimited Hints" item has not been purchased...
			if(hints_unlimited_purchased == false)
			{
				// ..else, go ahead and display the cost of the item for purchase....
				if(thisProductId == InAppProducts.productID[ 1 ]){
					t_price_hintUnlimited.text = list_skus[i].price;
					InAppProducts.productID_index[1] = i;
				}
			}
			// ...else if item purchased, go ahead and remove button from display...
			else{
				// Disable if user has purchased unlimited hints
				b_addHint.interactable = false;
				b_addUnlimitedHint.interactable = false;
				img_obtained_hintUnlimited.gameObject.SetActive(true);
				t_price_hintUnlimited.gameObject.SetActive(false);
			}	
			
			// If "Reveal Answers" item has not been purchased...
			if(reveal_answers_purchased == false)
			{
				// ..else, go ahead and display the cost of the item for purchase....
				if(thisProductId == InAppProducts.productID[2]){
					t_price_revealAnswers.text = list_skus[i].price;
					InAppProducts.productID_index[2] = i;
				}
			}
			// ...else if item purchased, go ahead and remove button from display...
			else{
				
				b_revealAnswers.interactable = false;
				img_obtained_revealAnswers.gameObject.SetActive(true);
				t_price_revealAnswers.gameObject.SetActive(false);
			}	
			
			// If "Add Hint" item has not been purchased...
			int count_hints = 0;
			if(hints_1_purchased == false)
			{
				// ..else, go ahead and display the cost of the item for purchase....
				if(thisProductId == InAppProducts.productID[ 0 ])
				{
					t_price_hint.text = list_skus[i].price;
					InAppProducts.productID_index[count_hints] = i;
				}
			}
			else if(hints_2_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 5 ])
				{
					t_price_hint.text = list_skus[i].price;
					InAppProducts.productID_index[count_hints] = i;
				}
			}
			else if(hints_3_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 6 ])
				{
					t_price_hint.text = list_skus[i].price;
					InAppProducts.productID_index[count_hints] = i;
				}
			}
			else if(hints_4_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 7 ])
				{
					t_price_hint.text = list_skus[i].price;
					InAppProducts.productID_index[count_hints] = i;
				}
			}
			else if(hints_5_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 8 ])
				{
					t_price_hint.text = list_skus[i].price;
					InAppProducts.productID_index[count_hints] = i;
				}
			}
			// ...else if item purchased, go ahead and remove button from display...
			else{
				
				b_addHint.interactable = false;
				img_obtained_hint.gameObject.SetActive(true);
				t_price_hint.gameObject.SetActive(false);
			}	
			
			// Unlimited hints replaces whatever hint price was just written with "-". This runs on
			// every pass, so it wins whatever order the SKUs arrive in.
			if(hints_unlimited_purchased == false){
				// ..do nothing..
			}
			else{
				t_price_hint.text = "-";
			}
			
			// If "Add Group" item has not been purchased...
			int count_groups = 3;
			if(group_1_purchased == false)
			{
				// ..else, go ahead and display the cost of the item for purchase....
				if(thisProductId == InAppProducts.productID[ 3 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_2_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 9 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_3_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 10 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_4_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 11 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_5_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 12 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_6_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 13 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_7_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 14 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_8_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 15 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_9_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 16 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_10_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 17 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_11_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 18 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_12_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 19 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_13_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 20 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			else if(group_14_purchased == false)
			{
				if(thisProductId == InAppProducts.productID[ 21 ])
				{
					t_price_levels.text = list_skus[i].price;
					InAppProducts.productID_index[count_groups] = i;
				}
			}
			// ...else if item purchased, go ahead and remove button from display...
			else{
				b_addGroup.interactable = false;
				img_obtained_levels.gameObject.SetActive(true);
				t_price_levels.gameObject.SetActive(false);
			}	
		}
	}
	
	/// <summary>
	/// Returns the state of the first purchase whose productId matches the SKU: true only if that
	/// entry is Purchased. Later entries with the same id are never examined, and the result is
	/// false when there is no match.
	/// </summary>
	bool HasSKUitemBeenPurchased(GoogleSkuInfo sku)
	{
		string skuName = sku.productId;
		bool apt_hasItem = false;
		for(int i=0; i < purchasedList.Count; i++)
		{
			if(skuName == purchasedList[i].productId)
			{
				var state = purchasedList[i].purchaseState;
				
				if(state == GooglePurchase.GooglePurchaseState.Purchased)
				{
					apt_hasItem = true;
					return true;
				}
				else{
					apt_hasItem = false;
					return false;
				}
			}
		}
		return apt_hasItem;
	}
	
	/// <summary>
	/// Copies every ownership flag from the GamePurchases record of the StageInfo found on the
	/// "LoadStageInfo" object, then saves and reloads that game state.
	/// </summary>
	void SetPurchasedGroups()
	{
		GameObject go_infoStage = GameObject.Find("LoadStageInfo");
		StageInfo stageInfoScript = null;
		
		if(go_infoStage == null)
		{
			print ("**** NO LoadStageInfo GAME OBJECT FOUND!");
		}
		else{
			stageInfoScript = go_infoStage.GetComponent<StageInfo>();
			if(stageInfoScript == null)
			{
				print("**** stageInfoScript NOT FOUND!");
			}
		}

		// The lookups above only print when something is missing. This line needs both the object
		// and its StageInfo component.
		GamePurchases gp = stageInfoScript.getGamePurchases();
		
		removeAds_purchased = gp.removeAds;
		hints_unlimited_purchased = gp.hasUnlimitedHints;
		reveal_answers_purchased = gp.hasRevealAnswers;
		
		hints_1_purchased = gp.addHint_1;
		hints_2_purchased = gp.addHint_2;
		hints_3_purchased = gp.addHint_3;
		hints_4_purchased = gp.addHint_4;
		hints_5_purchased = gp.addHint_5;

		group_1_purchased = gp.hasAddLevels_1;
		group_2_purchased = gp.hasAddLevels_2;
		group_3_purchased = gp.hasAddLevels_3;
		group_4_purchased = gp.hasAddLevels_4;
		group_5_purchased = gp.hasAddLevels_5;
		group_6_purchased = gp.hasAddLevels_6;
		group_7_purchased = gp.hasAddLevels_7;
		group_8_purchased = gp.hasAddLevels_8;
		group_9_purchased = gp.hasAddLevels_9;
		group_10_purchased = gp.hasAddLevels_10;
		group_11_purchased = gp.hasAddLevels_11;
		group_12_purchased = gp.hasAddLevels_12;
		group_13_purchased = gp.hasAddLevels_13;
		group_14_purchased = gp.hasAddLevels_14;
		
		// Runs after the flags are copied, so the values just read are the ones saved and
		// reloaded.
		stageInfoScript.Save();
		stageInfoScript.LoadGame();
	}
	
	/// <summary>
	/// Sets the flags for a single bought product id. Group products are cumulative, so
	/// productID[12] sets groups 1 to 5. Nothing is saved here, and the next SetPurchasedGroups
	/// call overwrites all of these flags from GamePurchases.
	/// </summary>
	public void ItemHasBeenPurchased(string productID)
	{
	
		if(productID == InAppProducts.productID[4])
		{
			removeAds_purchased = true;
		}
		
		// ITEM #'s PURCHASED!
		if(productID == InAppProducts.productID[ 0 ]){
			hints_1_purchased = true; 
		}
		if(productID == InAppProducts.productID[ 5 ]){
			hints_2_purchased = true; 
		}
		if(productID == InAppProducts.productID[ 6 ]){
			hints_3_purchased = true; 
		}
		if(productID == InAppProducts.productID[ 7 ]){
			hints_4_purchased = true; 
		}
		if(productID == InAppProducts.productID[ 8 ]){
			hints_5_purchased = true; 
		}
		
		if(productID == InAppProducts.productID[ 1 ]){
			hints_unlimited_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 2 ]){
			reveal_answers_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 3 ]){
			group_1_purchased = true;
		}
		if(productID == InAppProducts.productID[ 9 ]){
			group_1_purchased = true;
			group_2_purchased = true;
		}
		if(productID == InAppProducts.productID[ 10 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
		}
		if(productID == InAppProducts.productID[ 11 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
		}
		if(productID == InAppProducts.productID[ 12 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
		}
		if(productID == InAppProducts.productID[ 13 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
		}
		if(productID == InAppProducts.productID[ 14 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
		}
		if(productID == InAppProducts.productID[ 15 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
		}
		if(productID == InAppProducts.productID[ 16 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
			group_9_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 17 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
			group_9_purchased = true;
			group_10_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 18 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
			group_9_purchased = true;
			group_10_purchased = true;
			group_11_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 19 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
			group_9_purchased = true;
			group_10_purchased = true;
			group_11_purchased = true;
			group_12_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 20 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
			group_9_purchased = true;
			group_10_purchased = true;
			group_11_purchased = true;
			group_12_purchased = true;
			group_13_purchased = true;
		}
		
		if(productID == InAppProducts.productID[ 21 ]){
			group_1_purchased = true;
			group_2_purchased = true;
			group_3_purchased = true;
			group_4_purchased = true;
			group_5_purchased = true;
			group_6_purchased = true;
			group_7_purchased = true;
			group_8_purchased = true;
			group_9_purchased = true;
			group_10_purchased = true;
			group_11_purchased = true;
			group_12_purchased = true;
			group_13_purchased = true;
			group_14_purchased = true;
		}
	}
	
	/// <summary>
	/// Waits a quarter second, then sends slot 5 to the restore flow and every other slot to the
	/// purchase dialog.
	/// </summary>
	IEnumerator DisplayDialogBox_Product(int index)
	{
		yield return new WaitForSeconds(0.25f);  
		
		if(index == 5){
			Handle_RestorePurchases();
			yield break;
		}
			
		Handle_PurchaseProduct(index);
	}
	
	/// <summary>
	/// Opens a Buy/Cancel dialog for the SKU mapped to the given button slot. Only the Buy button
	/// gets a listener, and it starts the purchase.
	/// </summary>
	void Handle_PurchaseProduct(int index)
	{
		GameObject go_dialogBox = (GameObject)Instantiate(Resources.Load("Dialog Box"));	
		
		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position under the new parent.
		go_dialogBox.transform.SetParent(gameObject.transform.parent, false);
		go_dialogBox.name = "Purchase Item";

		// Turns the button slot into a skuList position. For example, slot 0 holding 7 means
		// skuList[7].
		int productIndex = InAppProducts.productID_index[index]; 
		SetProductInformation(productIndex);
		
		string item_title   = prod_Title;
		string item_message = prod_Description;
		string item_cost    = prod_Price;
		
		go_dialogBox.GetComponent<DialogBoxScript>().InitDialogBox(item_title, item_message, "Buy", "Cancel");
		
		// The lambda captures the position computed now, so the dialog buys the SKU it displays
		// even if productID_index changes later.
		UnityAction action = () => { Purchase(productIndex); };
		go_dialogBox.GetComponent<DialogBoxScript>().button_l.onClick.AddListener( action );
		
		go_dialogBox.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_purchase);
		go_dialogBox.GetComponent<DialogBoxScript>().AddImageToButton(false, img_button_cancel);
	}

	/// <summary>
	/// Takes a position in skuList, not a slot in productID_index, and asks the billing plugin to
	/// buy that SKU's id.
	/// </summary>
	public void Purchase(int productIndex)
	{
		string skuName = skuList[productIndex].productId;
		
		GoogleIAB.purchaseProduct(skuName);
	}
	
	/// <summary>
	/// Fills prod_Title, prod_Description and prod_Price from the SKU at the given skuList position
	/// and trims the title for display.
	/// </summary>
	void SetProductInformation(int productIndex)
	{
		prod_Title         = skuList[productIndex].title;
		prod_Description   = skuList[productIndex].description;
		prod_Price         = skuList[productIndex].price;
		
		// Get rid of "(Clue Word)" string....
		string strTmp = prod_Title;
		// In the regex the parentheses form a group, so only the text Clue Word is removed and the
		// next line strips the brackets. For example, "Add Hint (Clue Word)" becomes "Add Hint ()"
		// here and then "Add Hint " with a trailing space.
		strTmp = Regex.Replace(strTmp, @"(Clue Word)", string.Empty);
		
		// Get rid of the parenthetical characters
		prod_Title = strTmp.Replace("(", string.Empty).Replace(")", string.Empty);
	}
	
	/// <summary>
	/// Puts the store into an unavailable state with every button disabled, labels set to white "?"
	/// and spinners hidden. The obtained images and label visibility are left unchanged.
	/// </summary>
	public void DisablePurchaseButtons()
	{
		b_addHint.interactable = false;
		b_addUnlimitedHint.interactable = false;
		b_addGroup.interactable = false;
		b_revealAnswers.interactable = false;
		b_removeAds.interactable = false;
		b_restore.interactable = false;
		
		t_price_hint.color = Color.white;
		t_price_levels.color = Color.white;
		t_price_hintUnlimited.color = Color.white;
		t_price_revealAnswers.color = Color.white;
		t_price_removeAds.color = Color.white;
		t_price_hint.text = t_price_hintUnlimited.text = t_price_removeAds.text = t_price_revealAnswers.text = t_price_levels.text = "?";
		
		img_loading_hints.gameObject.SetActive(false);
		img_loading_levels.gameObject.SetActive(false);
		img_loading_revealAnswers.gameObject.SetActive(false);
		img_loading_hintUnlimited.gameObject.SetActive(false);
		img_loading_removeAds.gameObject.SetActive(false);
	}
	
	// When user clicks on the restore purchases button we need to determine what purchased items need to be set to purchased. 
	// Every purchased item is passed again to the purchase listener, then a dialog reports the result.
	public void Handle_RestorePurchases()
	{
		// Uses the purchasedList from the last DisplayStorePrices call, not a fresh query.
		restoreItemsInProgress = true;
		
		InAppListeners inAppListeners_script;
		GameObject go_InAppListeners = GameObject.Find("Panel_Store");
		
		if(go_InAppListeners == null){
			print ("*** COULD NOT GET go_InAppListeners!");
		}
		
		inAppListeners_script = go_InAppListeners.GetComponent<InAppListeners>();

		int count_itemsToRestore = 0;			
		// Counts each Purchased entry and passes it to purchaseSucceededEvent. Entries in any
		// other state are skipped and not counted, and if the listener component is missing the
		// entries are still counted.
		for(int i=0; i < purchasedList.Count; i++)
		{ 
			GooglePurchase purchaseList = purchasedList[i];
			if(purchaseList.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				count_itemsToRestore++;
				if(inAppListeners_script != null){
					inAppListeners_script.purchaseSucceededEvent(purchaseList);
				}
			}
		}

		restoreItemsInProgress = false;
		
		string title_dialog = "Restore Purchases";
		string message_dialog = "No purchased items were found";
		string okLabel = "Ok";

		// The message reports only whether the count is above zero, not how many items were
		// restored.
		if(count_itemsToRestore > 0)
		{
			message_dialog = "Items have been restored";
			okLabel = "Great!";
		}
		
		GameObject go_canvas   = GameObject.Find("Canvas");
		GameObject go_dialog = (GameObject)Instantiate(Resources.Load("Dialog Box"));	
		// The dialog is parented to the object named "Canvas", while the purchase dialog is
		// parented to this panel's parent.
		go_dialog.transform.SetParent(go_canvas.transform, false);
		go_dialog.name = "Dialog Box - Store Error";
		
		go_dialog.GetComponent<DialogBoxScript>().InitDialogBox(title_dialog, message_dialog, okLabel, null);
		// The owned-state display refreshes only when the user presses OK.
		UnityAction actionOk = () => { SetItemAsPurchased(); };
		
		go_dialog.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(actionOk);
		go_dialog.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_ok);
	}	
	
	/// <summary>
	/// Reloads the flags from GamePurchases and switches every owned item to its obtained image.
	/// Unowned items are left as they are.
	/// </summary>
	public void SetItemAsPurchased()
	{
		SetPurchasedGroups();
		
		if(removeAds_purchased){
			b_removeAds.interactable = false;
			img_obtained_removeAds.gameObject.SetActive(true);
			t_price_removeAds.gameObject.SetActive(false);
		}
		else{
			// ..do nothing...do not show item label if not purchased...
		}
		
		// Only the last hint tier and the last group tier decide whether those buttons count as
		// obtained. Lower tiers change nothing here.
		if(hints_5_purchased){
			b_addHint.interactable = false;
			img_obtained_hint.gameObject.SetActive(true);
			t_price_hint.gameObject.SetActive(false);
		}
		else{
			// ..do nothing...do not show item label if not purchased...
		}
		
		if(group_14_purchased){
			b_addGroup.interactable = false;
			img_obtained_levels.gameObject.SetActive(true);
			t_price_levels.gameObject.SetActive(false);
		}
		else{ 
			// ...else, no label has been purchased, so DO NOT present...
		}
		
		// Unlimited hints also marks the single-hint button as obtained, matching the handling in
		// DisplayStorePrices.
		if(hints_unlimited_purchased){
			b_addUnlimitedHint.interactable = false;
			img_obtained_hintUnlimited.gameObject.SetActive(true);
			t_price_hintUnlimited.gameObject.SetActive(false);
			
			// Disable if user has purchased unlimited hints
			b_addHint.interactable = false;
			img_obtained_hint.gameObject.SetActive(true);
			t_price_hint.gameObject.SetActive(false);
			
		}
		else{
			// ..do nothing...do not show item label if not purchased...
		}
		
		if(reveal_answers_purchased){
			b_revealAnswers.interactable = false;
			img_obtained_revealAnswers.gameObject.SetActive(true);
			t_price_revealAnswers.gameObject.SetActive(false);
		}
		else{
			// ..do nothing...do not show item label if not purchased...
		}
	}
}
