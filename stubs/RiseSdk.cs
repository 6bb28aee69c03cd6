// Stand-in for the RiseSdk ad and analytics service: no network; each call is printed and kept in order.
using System;
using System.Collections.Generic;
using UnityEngine;

public class RiseSdk
{
    private static RiseSdk _instance;
    public static RiseSdk Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RiseSdk();
            }
            return _instance;
        }
    }

    public bool hasDeliciousAd = true;
    public List<string> calls = new List<string>();

    public bool HasDeliciousAd()
    {
        return hasDeliciousAd;
    }

    public int GetScreenWidth()
    {
        return Screen.width;
    }

    public int GetScreenHeight()
    {
        return Screen.height;
    }

    public void ShowDeliciousIconAd(float x, float y, float width, float height, string tag)
    {
        Call("ShowDeliciousIconAd " + x + " " + y + " " + width + " " + height + " " + tag);
    }

    public void UM_onEvent(string name, string value)
    {
        Call("UM_onEvent " + name + " " + value);
    }

    private void Call(string call)
    {
        Console.WriteLine("RiseSdk." + call);
        calls.Add(call);
    }
}
