/*
 * Empty component: Start and Update do nothing, so attaching it adds no behavior.
 */
using UnityEngine;

public class HideScrollItems : MonoBehaviour 
{
	void Start()
	{
	}
	
	void Update()
	{
	}
}
