/*
 * Shows a product's description and price on two assigned text fields; Awake just logs unassigned
 * fields, and InitButton writes the given strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppButton : MonoBehaviour 
{
	//PUBLIC ELEMENTS
	public Text t_prodInfo;
	public Text t_prodPrice;

	private void Awake()
	{
		// DOUBLE-CHECK SETUP
		if (t_prodInfo == null)
		{
			print ("****** t_prodInfo NOT SET!");
		}
		if (t_prodPrice == null)
		{
			print ("****** t_prodPrice NOT SET!");
		}
	}

	public void InitButton(string info, string price)
	{
		t_prodInfo.text = info;
		t_prodPrice.text = price;
	}
}
