/*
 * Keeps one UnityEvent per MyEvent in a static dictionary, made the first time anything listens,
 * so listeners outlive scenes until removed. Bolt, for one, adds Off for Battle_Reset when enabled
 * and removes it when disabled.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public enum MyEvent { Battle_Reset, Ad_Battle, Ad_Circle, SpellLvChange, Ad_Fusion }

/// <summary>
/// The game's event hub: listeners register per MyEvent, and TriggerEvent calls them all.
/// </summary>
public static class EventManager
{
	static Dictionary<MyEvent, UnityEvent> events = new Dictionary<MyEvent, UnityEvent>();

	public static void StartListening(MyEvent eventName, UnityAction listener)
	{
		UnityEvent thisEvent;
		if (!events.TryGetValue(eventName, out thisEvent))
		{
			thisEvent = new UnityEvent();
			events.Add(eventName, thisEvent);
		}
		thisEvent.AddListener(listener);
	}

	public static void StopListening(MyEvent eventName, UnityAction listener)
	{
		UnityEvent thisEvent;
		if (events.TryGetValue(eventName, out thisEvent))
			thisEvent.RemoveListener(listener);
	}

	public static void TriggerEvent(MyEvent eventName)
	{
		UnityEvent thisEvent;
		// An event that nothing has ever listened to has no entry, so triggering it does nothing.
		if (events.TryGetValue(eventName, out thisEvent))
			thisEvent.Invoke();
	}
}
