/*
 * Shows StartScene.bl_SetSounds on a toggle button's sprite. A click flips the flag and enables or
 * disables the shared scr_Audio.AudShot source, so one-shot sounds play or stay silent. It then
 * saves all settings with StartScene.Save.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundState : MonoBehaviour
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
        if (StartScene.bl_SetSounds)
        {
            image.sprite = sprite_On;
        }
        else
        {
            image.sprite = sprite_Off;
        }
    }

    public void ClickSounds()
    {
        StartScene.bl_SetSounds = !StartScene.bl_SetSounds;

        if (StartScene.bl_SetSounds)
        {
            scr_Audio.AudShot.enabled = true;
            image.sprite = sprite_On;
        }
        else
        {
            scr_Audio.AudShot.enabled = false;
            image.sprite = sprite_Off;
        }
        StartScene.Save();
    }
}
