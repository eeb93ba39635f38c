using UnityEngine;

public class SpriteLoad : MonoBehaviour
{
	// Script for Test_Solo Loading
	public SpriteLoad () {}

	// Use this for initialization
	void Start()
	{
	}
}
