/*
 * Animates the stage-selection panel. MoveIn and StartSelected enable the Escape back button and
 * slide the panel in, while MoveOut disables it; Start turns Escape off.
 */
using UnityEngine;

public class MenuStageSelectController : MonoBehaviour
{
	public Animator animator;
	public Animator animator_label;
	public EscapeBackButton escapeScript;
	
	// Use this for initialization
	void Start()
	{
		escapeScript.EnableEscapeButton(false);
	}
	
	public void MoveIn()
	{
		escapeScript.EnableEscapeButton(true);
		
		animator.SetBool("move_in", true);
		animator_label.SetTrigger("appear");
	}
	
	public void MoveOut()
	{
		escapeScript.EnableEscapeButton(false);
		
		animator.SetBool("move_in", false);
	}
	
	public void StartSelected()
	{
		escapeScript.EnableEscapeButton(true);
		
		animator.SetTrigger("start_selected");
		
		MoveIn();
	}
}
