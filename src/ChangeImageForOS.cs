using UnityEngine;
using UnityEngine.UI;

public class ChangeImageForOS : MonoBehaviour
{
    public Sprite image_ios;
    public Sprite image_android;

    void Awake()
    {
        Sprite inSprite = null;
#if UNITY_ANDROID
        inSprite = image_android;
#elif UNITY_IOS
        inSprite = image_ios;
#endif
        GetComponent<Image>().sprite = inSprite;
    }
}
