/*
 * Colors a mesh on Start by alternating the start and end colors across vertices 0 to 3. It needs
 * at least four vertices, and any vertices beyond those stay at the default all-zero color.
 */
using UnityEngine;

public class Gradient : MonoBehaviour {

	public Color startColor = Color.red;
	public Color endColor = Color.blue;

	// Use this for initialization
	void Start ()
	{
		Mesh labelMesh = GetComponent<MeshFilter>().mesh;
		Color[] labelColors = new Color[labelMesh.vertices.Length];

		labelColors[0] = startColor;
		labelColors[1] = endColor;
		labelColors[2] = startColor;
		labelColors[3] = endColor;

		labelMesh.colors = labelColors;
	}

}
