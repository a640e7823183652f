/*
 * Event data carrying a Codice string plus the CampaignId and CampaignTitle that go with it.
 */
using System;
namespace EvtaNix.ShoppingCenter.Abstract
{
    public class DialogConcorsoCodiceEventArsg : EventArgs
    {
		public string Codice { get; set; }
		public int CampaignId { get; set; }
		public string CampaignTitle { get; set; }

	}
}
