/*
 * Declares an empty Unity component with no fields or behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class iPadAdjust : MonoBehaviour
{
}
