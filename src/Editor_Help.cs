using UnityEngine;

/// <summary>
/// Forwards a help button press to the editor toolbar controller as the EDITOR_HELP action.
/// </summary>
public class Editor_Help : MonoBehaviour
{
    public Editor_ToolbarController toolbarController;

    private void Awake()
    {
        if (toolbarController == null)
        {
            print("*** NO toolbarController SET!");
            return;
        }
    }

    public void buttonPressAction()
    {
        toolbarController.buttonPressAction((int)Editor_ToolbarController.EDITOR_BUTTONS.EDITOR_HELP);
    }
}
