/*
 * Shows StartScene.bl_SetVib on a toggle button's sprite. A click flips the flag, which
 * obstacleRotator checks before calling Handheld.Vibrate, updates the sprite and saves all
 * settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrateState : MonoBehaviour
{
    public Sprite sprite_On;
    public Sprite sprite_Off;

    Image image;

    void Awake()
    {
        image = transform.GetComponent<Image>();
    }

    void OnEnable()
    {
        if (StartScene.bl_SetVib)
        {
            image.sprite = sprite_On;
        }
        else
        {
            image.sprite = sprite_Off;
        }
    }

    public void ClickVibrate()
    {
        StartScene.bl_SetVib = !StartScene.bl_SetVib;

        if (StartScene.bl_SetVib)
        {
            image.sprite = sprite_On;
        }
        else
        {
            image.sprite = sprite_Off;
        }
        StartScene.Save();
    }
}
