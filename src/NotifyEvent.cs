using System.Collections.Generic;

/// <summary>
/// 通知事件: its type, who posted it, and named parameters for the handlers.
/// </summary>
public class NotifyEvent
{
	public string Type { get; private set; }
	public object Sender { get; private set; }
	public Dictionary<string, object> Params { get; private set; }

	public NotifyEvent(string type, object sender)
	{
		Type = type;
		Sender = sender;
		Params = new Dictionary<string, object>();
	}
}
