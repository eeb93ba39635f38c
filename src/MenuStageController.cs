/*
 * Animates the group-selection panel and keeps the Escape back button in step with it. MoveIn
 * shows the panel, clears group_selected and turns on the group scroll view through FrontEnd
 * Controller. MoveOut saves the group list's scroll position through MenuGroupController, then
 * turns the scroll view off after half a second. Selecting a group disables Escape, and
 * unselecting re-enables it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuStageController : MonoBehaviour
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
		animator.SetBool("move_in", true);
		// GroupUnselected already enables Escape; the later call repeats it.
		GroupUnselected();

		GameObject frontEndController = GameObject.Find("FrontEnd Controller");
		frontEndController.GetComponent<FrontEndController>().EnableGroupSelectScrollView(true);
		
		escapeScript.EnableEscapeButton(true);
	}
	
	public void MoveOut()
	{
		animator.SetBool("move_in", false);
		// The position is saved at once, while the tagged list is still findable; only the scroll
		// view shutdown waits.
		SaveScreenYPosition();
		StartCoroutine(DisableScrollView());

		escapeScript.EnableEscapeButton(false);
	}

	public void GroupSelected()
	{
		animator.SetBool("group_selected", true);	
		escapeScript.EnableEscapeButton(false);
	}

	public void GroupUnselected()
	{
		animator.SetBool("group_selected", false);
		escapeScript.EnableEscapeButton(true);
	}

	/// <summary>
	/// Sets both move_in and group_selected to true, leaving the animator as if a group were
	/// already chosen.
	/// </summary>
	public void BeginOut()
	{
		animator.SetTrigger("begin_out");
		animator.SetBool("move_in", true);
		animator.SetBool("group_selected", true);
		escapeScript.EnableEscapeButton(false);
	}

	public void StartSelected()
	{
		animator.SetTrigger("begin_in");
		animator.SetBool("move_in", true);
		animator_label.SetTrigger("start_selected");
		
		escapeScript.EnableEscapeButton(true);
	}
	
	private void SaveScreenYPosition()
	{
		GameObject groupSelectGO = GameObject.FindGameObjectWithTag("GroupSelectView");
		
		if(groupSelectGO != null)
		{
			MenuGroupController menuGroup_script = groupSelectGO.GetComponent<MenuGroupController>();
			
			if(menuGroup_script != null)
			{
				menuGroup_script.SaveScrollRectPosition();
			}
			else
			{
				print ("***** COULD NOT FIND MenuGroupController SCRIPT");
			}
		}
		else
		{
			print ("***** COULD NOT FIND GroupSelectView");
		}
	}

	IEnumerator DisableScrollView()
	{
		yield return new WaitForSeconds(0.5f);
		
		GameObject frontEndController = GameObject.Find("FrontEnd Controller");
		frontEndController.GetComponent<FrontEndController>().EnableGroupSelectScrollView(false);
	}
}
