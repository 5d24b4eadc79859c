using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Named game events. Listeners are kept per event name until they stop listening; an event with
/// no listener does nothing.
/// </summary>
public static class EventManager
{
    private static Dictionary<string, UnityAction> eventDictionary = new Dictionary<string, UnityAction>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        eventDictionary.TryGetValue(eventName, out UnityAction thisEvent);
        eventDictionary[eventName] = thisEvent + listener;
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        if (eventDictionary.TryGetValue(eventName, out UnityAction thisEvent))
        {
            eventDictionary[eventName] = thisEvent - listener;
        }
    }

    public static void TriggerEvent(string eventName)
    {
        if (eventDictionary.TryGetValue(eventName, out UnityAction thisEvent) && thisEvent != null)
        {
            thisEvent.Invoke();
        }
    }
}
