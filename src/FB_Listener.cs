/*
 * Sits beside FB_Manager on the share object for the Facebook plugin's callbacks; ShareFacebook
 * only looks it up.
 */
using UnityEngine;

public class FB_Listener : MonoBehaviour
{
}
