/*
 * Fires the label animator's "appear" trigger at Start if one is assigned, and the main animator's
 * "move" trigger whenever Move is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Editor_ScreenEditorController : MonoBehaviour {
    public Animator animator;
    public Animator animator_label;

	// Use this for initialization
	void Start () {
        if(animator_label != null) {
            animator_label.SetTrigger("appear");
        }
	}

    public void Move() {
        this.animator.SetTrigger("move");
    }
}
