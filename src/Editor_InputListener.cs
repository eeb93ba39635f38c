/*
 * Caches the Editor_EntryClue found on its own GameObject when Start runs, and receives
 * pointer-down events through IPointerDownHandler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Editor_InputListener : MonoBehaviour, IPointerDownHandler {
    private Editor_EntryClue entryClue;

    // Initialization
    void Start() {
        this.entryClue = this.gameObject.GetComponent<Editor_EntryClue>();
    }

    public void OnPointerDown(PointerEventData data) {
    
    }
}
