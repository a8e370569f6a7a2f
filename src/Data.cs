/*
 * Serializable save record: level, money, and vibrate, sound and music switches, defaulting on.
 */
using System;
using UnityEngine;

[System.Serializable]
class Data
{
    public int i_level;//Level
    public int i_money;//Softvalue

    public bool bl_setVibrate = true;
    public bool bl_setSound = true;
    public bool bl_setBgm = true;
}
