/*
 * Provides shared helpers: a UI hit test at a screen point, a coroutine that runs an action after
 * a delay, and save and load of the three StartScene settings flags. The flags go to a three-byte
 * file in the persistent data folder, one byte each in the order vibrate, sound, music.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 公共工具-用于公共交互方法处理
/// </summary>
public static class MyUtil
{
    /// <summary>
    /// 当前是否在UI上
    /// </summary>
    /// <param name="mousePosition"> pointerEvent.position; </param>
    /// <returns></returns>
    public static bool IsPointerOverGameObject(Vector2 mousePosition)
    {
        //创建一个点击事件
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        //将点击位置的屏幕坐标赋值给点击事件
        eventDataCurrentPosition.position = mousePosition;

        var results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
        //向点击处发射射线
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        // A hit from any raycaster counts as being over UI. EventSystem.current must exist, or
        // this throws.
        if (results.Count > 0)
        {
            return true;
        }

        return false;
    }
    // 指定时间后执行委托函数
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        // Nothing happens unless the enumerator is run with StartCoroutine. The action then runs
        // once after the scaled-time delay.
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    /// <summary>
    /// 静态的 保存数据的方法
    /// </summary>
    public static void Save()
    {
        //调用新建函数，建立临时储存的变量。然后存储它们
        Data data = new Data();
        data.bl_setVibrate = StartScene.bl_SetVib;
        data.bl_setSound = StartScene.bl_SetSounds;
        data.bl_setBgm = StartScene.bl_SetBgm;
        //Application.persistentDataPath这个内置凭证下有个data2.dat文件
        File.WriteAllBytes(Application.persistentDataPath + "/data2.dat", new byte[]
        {
            (byte)(data.bl_setVibrate ? 1 : 0),
            (byte)(data.bl_setSound ? 1 : 0),
            (byte)(data.bl_setBgm ? 1 : 0),
        });

    }

    /// <summary>
    /// 静态的 读取数据
    /// </summary>
    public static void Load()
    {
        //先判断是否存档文件存在
        if (File.Exists(Application.persistentDataPath + "/data2.dat"))
        {
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/data2.dat");
            // A file of any other length is ignored, and the flags keep their current values, as
            // they do when no file exists.
            if (bytes.Length == 3)
            {
                StartScene.bl_SetVib = bytes[0] != 0;
                StartScene.bl_SetSounds = bytes[1] != 0;
                StartScene.bl_SetBgm = bytes[2] != 0;
            }
        }
    }
}
