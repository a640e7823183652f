/*
 * Disposable section item contract exposing cover image URL, title, description, location,
 * attachments and publication dates as strings.
 */
using System;
using System.Collections.Generic;

namespace EvtaNix.ShoppingCenter
{
	public interface INotificable : ISectionItem, IDisposable
	{
		string ImgCoverURL { get; }

		string Titolo { get; }

		string Descrizione { get; }

		string Location { get; }

		List<TAttachment> Attachments { get; }

		string DataPubblicazione { get; }
		string DataFinePubblicazione { get; }
	}
}
