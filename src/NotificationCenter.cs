using System.Collections.Generic;

/// <summary>
/// 通知中心: handlers registered by event type, called when an event of that type is posted.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter instance;
	private Dictionary<string, List<System.Action<NotifyEvent>>> observers = new Dictionary<string, List<System.Action<NotifyEvent>>>();

	public static NotificationCenter GetInstance()
	{
		if (instance == null)
			instance = new NotificationCenter();
		return instance;
	}

	public void RegisterObserver(string type, System.Action<NotifyEvent> handler)
	{
		if (!observers.ContainsKey(type))
			observers[type] = new List<System.Action<NotifyEvent>>();
		observers[type].Add(handler);
	}

	public void RemoveObserver(string type, System.Action<NotifyEvent> handler)
	{
		if (observers.ContainsKey(type))
			observers[type].Remove(handler);
	}

	/// <summary>
	/// Calls the handlers registered when it is posted, so a handler may register or remove others.
	/// </summary>
	public void PostNotification(NotifyEvent notifyEvent)
	{
		if (!observers.ContainsKey(notifyEvent.Type))
			return;
		foreach (System.Action<NotifyEvent> handler in observers[notifyEvent.Type].ToArray())
			handler(notifyEvent);
	}
}
