/*
 * Holds confetti settings for a win screen; on Awake it makes its canvas sort independently of any
 * parent canvas.
 */
using UnityEngine;
using System.Collections;

public class WinCelebration : MonoBehaviour {

	// prefab
	public GameObject gameObject_letter;
	public Canvas canvas;

	private ArrayList letterConffetti;
	private ArrayList letterConffetti_speed;

	private float boundsY;
	private int letterCount = 30;
	private bool kill;

	void Awake() {
		canvas.overrideSorting = true;
	}
}
