using UnityEngine;

public class SpriteLoadCamera : MonoBehaviour
{
	// Script for Test_Solo Loading
	public SpriteLoadCamera () {}
}
