/*
 * Keeps a toggle button's sprite in step with StartScene.bl_SetBgm. The sprite syncs on enable.
 * Each click flips the flag, plays or stops scr_Audio.Bg, and writes all settings to disk through
 * StartScene.Save.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicState : MonoBehaviour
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
        if (StartScene.bl_SetBgm)
        {
            image.sprite = sprite_On;
        }
        else
        {
            image.sprite = sprite_Off;
        }
    }

    public void ClickBgm()
    {
        StartScene.bl_SetBgm = !StartScene.bl_SetBgm;

        if (StartScene.bl_SetBgm)
        {
            scr_Audio.Bg.Play();
            image.sprite = sprite_On;
        }
        else
        {
            scr_Audio.Bg.Stop();
            image.sprite = sprite_Off;
        }
        StartScene.Save();
    }
}
