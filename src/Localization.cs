/*
 * Tags a required Text component with a game string ID and a font ID; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Localization : MonoBehaviour 
{
	public GameStrings.GAME_STRING stringID;
	public GameStrings.GAME_FONTS fontID;

	// Use this for initialization
	void Start() 
	{
	}
}
