/*
 * Event data holding a Code string and a ReinviaSMS flag, both settable.
 */
using System;
namespace EvtaNix.ShoppingCenter.Abstract
{
	public class CollectionAdminDialogViewControllerEventArgs : EventArgs
	{

		public string Code { get; set;}

		public bool ReinviaSMS { get; set; }
	}
}
