/*
 * Exposes a public method that deactivates the object it is attached to.
 */
using UnityEngine;

public class SetActive : MonoBehaviour {

    public void SetGameObjectInactive()
    {
        gameObject.SetActive(false);
    }

}
