/*
 * Event data carrying one integer Feedback value to its handlers.
 */
using System;
namespace EvtaNix.ShoppingCenter.Abstract
{
    public class DialogFeedbackEventArgs : EventArgs
    {

		public int Feedback { get; set; }

    }
}
