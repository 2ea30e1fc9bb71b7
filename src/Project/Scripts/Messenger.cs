/*
 * Holds one combined delegate per event name, and Broadcast calls every handler that was added and
 * not yet removed; a name with no handlers is ignored.
 */
using System.Collections.Generic;

public delegate void Callback();

// Sends a named event to every listener added for it.
public static class Messenger {
	private static Dictionary<string, Callback> eventTable = new Dictionary<string, Callback>();

	public static void AddListener(string eventType, Callback handler) {
		Callback current;
		eventTable.TryGetValue(eventType, out current);
		// For a new name current is null, and null plus the handler is just the handler.
		eventTable[eventType] = current + handler;
	}

	public static void RemoveListener(string eventType, Callback handler) {
		Callback current;
		if(eventTable.TryGetValue(eventType, out current)){
			eventTable[eventType] = current - handler;
		}
	}

	public static void Broadcast(string eventType) {
		Callback callback;
		if(eventTable.TryGetValue(eventType, out callback) && callback != null){
			callback();
		}
	}
}
