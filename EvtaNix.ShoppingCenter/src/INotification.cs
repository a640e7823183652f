/*
 * Read-only contract for a notification's id, type, text, action, data, Require_guid flag and
 * NotificationType.
 */
using System;
namespace EvtaNix.ShoppingCenter
{
	public interface INotification
	{
		string Id { get; }
		string Type { get; }
		string Text { get; }
		string Action { get; }
		bool Require_guid { get; }
		string Data { get; }
		NotificationType NotificationType { get; }
	}
	
}
