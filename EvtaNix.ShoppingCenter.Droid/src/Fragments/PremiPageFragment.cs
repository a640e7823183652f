/*
 * Builds one tab of a campaign's award catalogue. LoadItemsAsync requests the award list for the
 * current user and the campaign in the arguments, reads only the first result's sections, wraps
 * each through TAwardSection and keeps the awards IsInMode accepts at the current time. Rows are
 * bound through PremioHolder, whose LoyaltyPremiCellViewModel calls back the holder's updater
 * methods to fill the views.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvtaNix.Libs.Droid;
using EvtaNix.Libs.Extensions;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Implementation;
using EvtaNix.UI;
using EvtaNix.Utils;

namespace EvtaNix.ShoppingCenter.Droid.Fragments
{
    /// <summary>
    /// One tab of a campaign's award catalogue: the awards of every section whose dates fit the
    /// mode (Attivi: started and not ended, Prossimi: not started, Scaduti: ended).
    /// </summary>
    public class PremiPageFragment : GenericListFragment
    {
        private const string ARG_MODE = "mode";
        private const string ARG_CAMPAIGN = "campaignId";

        /// <summary>
        /// The two formats accepted for award dates: a full timestamp or a date alone.
        /// </summary>
        private static readonly string[] DATE_FORMATS = new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };

        public static PremiPageFragment NewInstance(AwardCatalogMode mode, int campaignId)
        {
            PremiPageFragment fragment = new PremiPageFragment { Arguments = new Bundle() };
            fragment.Arguments.PutInt(ARG_MODE, (int)mode);
            fragment.Arguments.PutInt(ARG_CAMPAIGN, campaignId);
            return fragment;
        }

        /// <summary>
        /// The mode is read from the arguments on each access.
        /// </summary>
        private AwardCatalogMode Mode => (AwardCatalogMode)Arguments.GetInt(ARG_MODE);

        protected override async Task<List<ITableItem>> LoadItemsAsync()
        {
            InfoAwardListResult[] data = await RequestDataAsync(() => TSectionManager.SharedInstance.RequestAwardList(TUser.SharedInstance.UserId, Arguments.GetInt(ARG_CAMPAIGN)));
            if (data == null)
                return null;

            List<ITableItem> items = new List<ITableItem>();
            // No result or no sections gives an empty list, not null; results after the first are
            // ignored.
            if (data.Length == 0 || data[0].sezioni == null)
                return items;

            foreach (InfoAwardSection section in data[0].sezioni)
            {
                foreach (TAward award in new TAwardSection(section).AwardList)
                {
                    // DateTime.Now is read again for each award.
                    if (IsInMode(award.Info, Mode, DateTime.Now))
                        items.Add(new PremioItem { Premio = award });
                }
            }
            return items;
        }

        /// <summary>
        /// A missing start counts as started and a missing end as never ending.
        /// </summary>
        private static bool IsInMode(InfoAward award, AwardCatalogMode mode, DateTime now)
        {
            TDateTime start = ValidateUtils.TDateTimeFromString(award.dataInizioAssegnazione, DATE_FORMATS);
            TDateTime end = ValidateUtils.TDateTimeFromString(award.dataFineAssegnazione, DATE_FORMATS);
            // For example, a start after now makes the award Prossimi, and an end before now makes
            // it Scaduti; with neither date it is Attivi.
            bool started = start == null || start.DateTime <= now;
            bool ended = end != null && end.DateTime < now;

            switch (mode)
            {
                case AwardCatalogMode.Attivi:
                    return started && !ended;
                case AwardCatalogMode.Prossimi:
                    // An award whose start is after now and whose end is before now is both not
                    // started and ended, so it shows under Prossimi and Scaduti.
                    return !started;
                case AwardCatalogMode.Scaduti:
                    return ended;
            }
            // Any other mode value shows no awards.
            return false;
        }

        protected override View GetItemView(ITableItem item, View convertView, ViewGroup parent)
        {
            View view = convertView;
            PremioHolder holder = GetHolder(ref view, Resource.Layout.item_premio, parent, v => new PremioHolder(v));

            // The item is cast to PremioItemBase, the type the view model binds.
            holder.ViewModel.Bind((PremioItemBase)item);
            return view;
        }

        /// <summary>
        /// Award row filled by LoyaltyPremiCellViewModel.
        /// </summary>
        private class PremioHolder : Java.Lang.Object, AdapterBase.IViewHolder, LoyaltyPremiCellViewModel.ILoyaltyPremiCellViewModel
        {
            private TextView txtNomePremio, txtBadge, txtNumeriInPalio, txtPunti, txtDatePremio, txtDescrizione;
            private TImageView imgFotoPremio;

            public LoyaltyPremiCellViewModel ViewModel { get; private set; }

            public PremioHolder(View view)
            {
                txtNomePremio = view.FindViewById<TextView>(Resource.Id.txtNomePremio);
                txtBadge = view.FindViewById<TextView>(Resource.Id.txtBadge);
                txtNumeriInPalio = view.FindViewById<TextView>(Resource.Id.txtNumeriInPalio);
                txtPunti = view.FindViewById<TextView>(Resource.Id.txtPunti);
                txtDatePremio = view.FindViewById<TextView>(Resource.Id.txtDatePremio);
                txtDescrizione = view.FindViewById<TextView>(Resource.Id.txtDescrizione);
                imgFotoPremio = view.FindViewById<TImageView>(Resource.Id.imgFotoPremio);
                // The view model is made once per holder with this holder as its updater, then
                // reused on every bind.
                ViewModel = new LoyaltyPremiCellViewModel(this);
            }

            public void LoyaltyPremioUpdater_SetNomePremio(string nomePremio) => txtNomePremio.Text = nomePremio;

            public void LoyaltyPremioUpdater_SetBadge(bool visibility, int NumSelezionati)
            {
                txtBadge.Visibility = PremioVintoHolder.Visibility(visibility);
                // The count is written even when the badge is hidden.
                txtBadge.Text = NumSelezionati.ToString();
            }

            public void LoyaltyPremioUpdater_SetNumeriInPalio(bool visibility, string nroInPalio)
            {
                txtNumeriInPalio.Visibility = PremioVintoHolder.Visibility(visibility);
                txtNumeriInPalio.Text = nroInPalio;
            }

            public void LoyaltyPremioUpdater_SetPunti(bool visibility, int punti)
            {
                txtPunti.Visibility = PremioVintoHolder.Visibility(visibility);
                // For example, 150 points show as "150 pt".
                txtPunti.Text = punti + " pt";
            }

            public async Task LoyaltyPremioUpdater_SetImage(string img, bool premioPassato)
            {
                // A past award keeps its image dimmed.
                imgFotoPremio.Alpha = premioPassato ? 0.5f : 1f;
                if (string.IsNullOrEmpty(img))
                    imgFotoPremio.Clear();
                else
                    await imgFotoPremio.LoadImageFromUrlAsync(img);
            }

            public void LoyaltyPremioUpdater_SetDatePremio(string datePremio) => txtDatePremio.Text = datePremio;

            public void LoyaltyPremioUpdater_SetTextColor(bool premioPassato)
            {
                // Past awards use gray text for name and dates; others use black.
                Color color = premioPassato ? Color.Argb(255, 136, 136, 136) : Color.Black;
                txtNomePremio.SetTextColor(color);
                txtDatePremio.SetTextColor(color);
            }

            public void LoyaltyPremioUpdater_SetDescrizione(string desc) => txtDescrizione.Text = desc;

            public void DisposeEx()
            {
                // The view model is disposed before the image view.
                ViewModel?.DisposeEx();
                ViewModel = null;
                imgFotoPremio?.DisposeEx();
                imgFotoPremio = null;
            }

            public void ReleaseBitmaps() => imgFotoPremio?.Clear();

            public void ReloadBitmaps() => imgFotoPremio?.ReloadBitmap();
        }
    }
}
