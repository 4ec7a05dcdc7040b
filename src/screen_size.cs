/*
 * Logs the screen width and height whenever either differs from the last recorded size; Start
 * records the initial size, so nothing prints at launch.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class screen_size : MonoBehaviour
{
    private int WinW;
    private int WinH;

    public virtual void Start()
    {
        WinW = Screen.width;
        WinH = Screen.height;
    }

    public virtual void Update()
    {
        if (WinW != Screen.width || WinH != Screen.height)
        {
            WinW = Screen.width;
            WinH = Screen.height;
            print("Width:   " + WinW);
            print("Height:  " + WinH);
        }
    }

}
