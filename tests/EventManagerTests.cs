/*
 * Checks that EventManager calls each listener registered under a name when that name is
 * triggered, stops calling one once it is removed, and does nothing for a name with no listeners.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using Xunit;

public class EventManagerTests
{
    [Fact]
    public void ListenersHearTheirOwnEventUntilTheyStop()
    {
        List<string> heard = new List<string>();
        UnityAction first = () => heard.Add("first");
        UnityAction second = () => heard.Add("second");
        UnityAction other = () => heard.Add("other");
        EventManager.StartListening("TestEvent", first);
        EventManager.StartListening("TestEvent", second);
        EventManager.StartListening("OtherTestEvent", other);

        EventManager.TriggerEvent("TestEvent");
        EventManager.StopListening("TestEvent", first);
        EventManager.TriggerEvent("TestEvent");
        EventManager.TriggerEvent("NoListenerEvent");

        // The first trigger reaches first and second, the second trigger reaches only second, and
        // NoListenerEvent and the never-triggered OtherTestEvent add nothing.
        Assert.Equal(new[] { "first", "second", "second" }, heard);
        EventManager.StopListening("TestEvent", second);
        EventManager.StopListening("OtherTestEvent", other);
    }
}
