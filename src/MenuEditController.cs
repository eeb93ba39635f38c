/*
 * Animates the editor panel and keeps the Escape back button in step with it. MoveIn and BeginIn
 * enable Escape and fire start_selected on the label. MoveOut disables Escape and, half a second
 * later, tells the object named FrontEnd Controller to turn editor select off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuEditController : MonoBehaviour
{
	public Animator animator;
	public Animator animator_label;
	public EscapeBackButton escapeScript;

	// Use this for initialization
	void Start()
	{

	}

	public void MoveIn()
	{
		escapeScript.EnableEscapeButton(true);
		
		animator.SetTrigger("move_in");
		animator_label.SetTrigger("start_selected");
	}
	
	public void MoveOut()
	{
		escapeScript.EnableEscapeButton(false);
		
		animator.SetTrigger("move_out");
		StartCoroutine(DisableEditController());
	}

	public void BeginIn()
	{
		escapeScript.EnableEscapeButton(true);
		
		animator.SetTrigger("begin_in");
		animator_label.SetTrigger("start_selected");
	}

	IEnumerator DisableEditController()
	{
		yield return new WaitForSeconds(0.5f);
		
		// The lookup is by exact object name; if nothing is found, it only logs.
		GameObject frontEndController = GameObject.Find("FrontEnd Controller");
		
		if(frontEndController != null)
		{
			frontEndController.GetComponent<FrontEndController>().EnableEditorSelect(false);
		}
		else
			print ("***** frontEndController NOT FOUND!");
	}
}
