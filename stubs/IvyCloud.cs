// Stand-in for the IvyCloud analytics service: no network; each call is printed and kept in order.
using System;
using System.Collections.Generic;

public class IvyCloud
{
    private static IvyCloud _instance;
    public static IvyCloud Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new IvyCloud();
            }
            return _instance;
        }
    }

    public List<string> calls = new List<string>();

    public void Statistics(string name, string value, string label)
    {
        string call = "Statistics " + name + " " + value + " " + label;
        Console.WriteLine("IvyCloud." + call);
        calls.Add(call);
    }
}
