/*
 * Holds the vibration, music and sound settings as static flags shared by the toggle buttons and
 * the audio code. It stores them as three booleans in data2.dat under
 * Application.persistentDataPath. Save writes them in the order vibrate, sound, music and Load
 * reads them back in that same order, so the two must change together. On Start it loads the scene
 * whose build index is stored under key "L", defaulting to 1.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScene : MonoBehaviour
{
    public static bool bl_SetVib = true;
    public static bool bl_SetBgm = true;
    public static bool bl_SetSounds = true;

    public int i;
    // Start is called before the first frame update
    void Start()
    {
        setLevelData();
    }
    public void setLevelData()
    {
        i = PlayerPrefs.GetInt("L", 1);
        SceneManager.LoadScene(i);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public static void Save()
    {
        //生成文件
        FileStream fs = File.Create(Application.persistentDataPath + "/data2.dat");
        BinaryWriter writer = new BinaryWriter(fs);

        //给要保存的变量赋值
        Data data = new Data { bl_setVibrate = bl_SetVib, bl_setSound = bl_SetSounds, bl_setBgm = bl_SetBgm };

        //保存
        writer.Write(data.bl_setVibrate);
        writer.Write(data.bl_setSound);
        writer.Write(data.bl_setBgm);

        //关闭保存文件
        writer.Close();
    }
    public static void Load()
    {
        // With no file, the flags keep their current values, which start as true.
        if (File.Exists(Application.persistentDataPath + "/data2.dat"))
        {
            //打开二进制文件
            FileStream fs = File.Open(Application.persistentDataPath + "/data2.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(fs);

            //读取文件数据
            try
            {
                bool vibrate = reader.ReadBoolean();
                bool sound = reader.ReadBoolean();
                bool bgm = reader.ReadBoolean();

                // The flags are assigned only after all three reads succeed. A truncated file hits
                // the catch below and leaves every flag unchanged.
                bl_SetVib = vibrate;
                bl_SetSounds = sound;
                bl_SetBgm = bgm;
            }
            catch (EndOfStreamException)
            {
            }

            //关闭读取文件
            reader.Close();
        }
    }
}
