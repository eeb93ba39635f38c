/*
 * Spins the rays image about its z axis by raySpinSpeed degrees every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinStars : MonoBehaviour {

    public Image img_Rays;
    public float raySpinSpeed = 0.5f;

    // Update is called once per frame
    void Update () {
        // The rotation does not use deltaTime, so speed follows frame rate: 0.5 at 60 fps is 30
        // degrees per second.
        img_Rays.gameObject.transform.Rotate(Vector3.forward * raySpinSpeed);
    }
}
