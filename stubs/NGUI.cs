// Stand-in for NGUI's EventDelegate and UIButton (outside code, not served): only what the project calls.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    /// <summary>
    /// Appends a callback even if it is already in the list; NGUI's Add skips one that is already
    /// there.
    /// </summary>
    public static void Add(List<EventDelegate> list, Callback call)
    {
        list.Add(new EventDelegate(call));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate item in list.ToArray())
        {
            item.callback();
        }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
