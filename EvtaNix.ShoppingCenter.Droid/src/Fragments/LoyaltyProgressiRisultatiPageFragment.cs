/*
 * Builds a user's results list for one loyalty campaign from three requests made in order: points
 * summary, prizes to collect, prizes collected. If any of them fails the load returns null and
 * skips the rest. Otherwise the first summary entry becomes points, optional levels, prizes,
 * plays, draws and cashback rows. GetItemView sends the levels item to its own layout and
 * LivelliHolder and binds every other item into a RigaHolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvtaNix.Libs.Droid;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Models;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Droid.Fragments
{
    /// <summary>
    /// The user's results in a loyalty campaign: points, prizes, plays, draws and cashback from the
    /// points summary, and the levels row when the campaign has levels.
    /// </summary>
    public class LoyaltyProgressiRisultatiPageFragment : GenericListFragment
    {
        private const string ARG_CAMPAIGN = "campaignId";

        public static LoyaltyProgressiRisultatiPageFragment NewInstance(int campaignId)
        {
            LoyaltyProgressiRisultatiPageFragment fragment = new LoyaltyProgressiRisultatiPageFragment { Arguments = new Bundle() };
            fragment.Arguments.PutInt(ARG_CAMPAIGN, campaignId);
            return fragment;
        }

        protected override async Task<List<ITableItem>> LoadItemsAsync()
        {
            // Bundle.GetInt yields 0 when the key is missing.
            int campaignId = Arguments.GetInt(ARG_CAMPAIGN);
            InfoAccumuloPunti[] punti = await RequestDataAsync(() => TSectionManager.SharedInstance.RequestAccumuloPunti(campaignId));
            // Each request runs only if the one before returned data, so a failure stops the
            // chain.
            InfoPremioVinto[] daRitirare = punti == null ? null : await RequestDataAsync(() => TSectionManager.SharedInstance.RequestPremiVinti(campaignId, false));
            InfoPremioVinto[] ritirati = daRitirare == null ? null : await RequestDataAsync(() => TSectionManager.SharedInstance.RequestPremiVinti(campaignId, true));
            // A null here covers all three failures, since a later result is only filled when the
            // earlier ones succeeded.
            if (ritirati == null)
                return null;

            List<ITableItem> items = new List<ITableItem>();
            // An empty summary gives an empty list, not null, and the prize counts are not shown
            // even though they were fetched.
            if (punti.Length == 0)
                return items;

            // Only the first summary entry is used.
            InfoAccumuloPunti info = punti[0];
            TCampaign campaign = TMallManager.GetStoredCampaignForMall(TMallManager.MallId, TCampaign.TipoCampagnaEnum.Loyalty);

            items.Add(new ProgressiPuntiItem { Punti = info.punti, Utilizzati = info.puntiUtilizzati });

            // Level 0 is the starting level: it needs no points.
            InfoLivelli livelli = campaign?.Id == campaignId ? campaign.Info?.Livelli : null;
            // Levels come from the mall's stored loyalty campaign only when its Id matches
            // campaignId; a missing campaign, Info or Livelli, or an inactive setup, adds no
            // levels row.
            if (livelli != null && livelli.attivo)
            {
                // Index i of both arrays pairs a level name with its threshold, for example
                // thresholds { 0, 100, 250, 500 } for levels 0 to 3.
                items.Add(new ProgressiLivelliItem
                {
                    PuntiLivelli = new int[] { 0, livelli.puntiLivello1, livelli.puntiLivello2, livelli.puntiLivello3 },
                    NomeLivelli = new string[] { livelli.nomeLivello0, livelli.nomeLivello1, livelli.nomeLivello2, livelli.nomeLivello3 },
                    PuntiUtente = info.punti
                });
            }

            // With 2 prizes to collect and 3 collected, the row shows 5 won and 2 to collect.
            items.Add(new ProgressiPremiItem { Premi = daRitirare.Length + ritirati.Length, DaRitirare = daRitirare.Length });

            items.Add(new ProgressiGiocateItem { Giocate = info.partecipazioniIstantanee, Fatte = info.partecipazioniIstantaneeFatte });
            items.Add(new ProgressiEstrazioniItem { Partecipazioni = info.partecipazioniEstrazioneFinale });
            items.Add(new ProgressiCashbackItem { Cashback = info.cashback, Ritirati = info.cashbackRitirato, DaRitirare = info.cashbackDaRitirare, Totale = info.cashbackTotale });

            return items;
        }

        protected override View GetItemView(ITableItem item, View convertView, ViewGroup parent)
        {
            // The levels item uses a different layout and holder, so it is handled before the
            // RigaHolder path.
            if (item is ProgressiLivelliItem livelli)
                return GetLivelliView(livelli, convertView, parent);

            View view = convertView;
            RigaHolder holder = GetHolder(ref view, Resource.Layout.item_progressi, parent, v => new RigaHolder(v));

            switch (item)
            {
                case ProgressiPuntiItem punti:
                    holder.Bind("Punti", punti.Punti.ToString(), "Utilizzati: " + punti.Utilizzati);
                    break;
                case ProgressiPremiItem premi:
                    holder.Bind("Premi vinti", premi.Premi.ToString(), "Da ritirare: " + premi.DaRitirare);
                    break;
                case ProgressiGiocateItem giocate:
                    holder.Bind("Giocate", giocate.Giocate.ToString(), "Fatte: " + giocate.Fatte);
                    break;
                case ProgressiEstrazioniItem estrazioni:
                    holder.Bind("Partecipazioni all'estrazione", estrazioni.Partecipazioni.ToString(), null);
                    break;
                case ProgressiCashbackItem cashback:
                    holder.Bind("Cashback", Euro(cashback.Cashback), "Ritirato: " + Euro(cashback.Ritirati) + " - Da ritirare: " + Euro(cashback.DaRitirare) + " - Totale: " + Euro(cashback.Totale));
                    break;
            }
            return view;
        }

        /// <summary>
        /// Formats in Italian style, for example 12.5 becomes "12,50 €".
        /// </summary>
        private static string Euro(double value) => value.ToString("0.00", System.Globalization.CultureInfo.GetCultureInfo("it-IT")) + " €";

        private View GetLivelliView(ProgressiLivelliItem item, View convertView, ViewGroup parent)
        {
            View view = convertView;
            LivelliHolder holder = GetHolder(ref view, Resource.Layout.item_progressi_livelli, parent, v => new LivelliHolder(v));

            // The owner is null when the activity is not an IPage.
            holder.Bind(item, Activity as IPage);
            return view;
        }

        /// <summary>
        /// The levels row: the bar of the thresholds reached and one name and points line per level.
        /// </summary>
        private class LivelliHolder : Java.Lang.Object, AdapterBase.IViewHolder
        {
            private AccumuloView accumuloView;
            private LinearLayout livelliContainer;
            private LoyaltyProgressiLivelliViewModel viewModel;

            public LivelliHolder(View view)
            {
                accumuloView = view.FindViewById<AccumuloView>(Resource.Id.accumuloView);
                livelliContainer = view.FindViewById<LinearLayout>(Resource.Id.livelliContainer);
            }

            public void Bind(ProgressiLivelliItem item, IPage owner)
            {
                // The user's points set how far the bar fills against the steps below.
                accumuloView.CurPoints = item.PuntiUtente;
                // The bar starts at 0 by itself, so the starting level's threshold is left out.
                accumuloView.SetAwardSteps(item.PuntiLivelli.Skip(1).ToArray());

                // The holder is reused across binds, so the old view model is disposed and the old
                // level rows removed before new ones are built.
                viewModel?.DisposeEx();
                viewModel = new LoyaltyProgressiLivelliViewModel();
                livelliContainer.RemoveAllViews();
                // One row per level name; PuntiLivelli[i] is read for each, so both arrays must be
                // the same length, as the four-entry arrays from LoadItemsAsync are.
                for (int i = 0; i < item.NomeLivelli.Length; i++)
                {
                    LinearLayout riga = new LinearLayout(livelliContainer.Context) { Orientation = Orientation.Horizontal };
                    ImageView img = new ImageView(livelliContainer.Context);
                    TextView txtNome = new TextView(livelliContainer.Context);
                    TextView txtPunti = new TextView(livelliContainer.Context);
                    riga.AddView(img);
                    riga.AddView(txtNome);
                    riga.AddView(txtPunti);
                    livelliContainer.AddView(riga);

                    // The view model gets the image and both labels of this row and drives them
                    // through LevelImage and TextViewLabel.
                    viewModel.AddLivello(new LevelImage(img), owner, new TextViewLabel(txtNome), new TextViewLabel(txtPunti), item.NomeLivelli[i], item.PuntiLivelli[i]);
                }
            }

            public void DisposeEx()
            {
                viewModel?.DisposeEx();
                viewModel = null;
                // The level rows stay in the container; only the view model and bar are released.
                accumuloView?.DisposeEx();
                accumuloView = null;
            }

            public void ReleaseBitmaps()
            {
            }

            public void ReloadBitmaps()
            {
            }
        }

        /// <summary>
        /// Level image: a level given the state Posteriore (not reached yet) is dimmed.
        /// </summary>
        private class LevelImage : LoyaltyProgressiLivelliViewModel.Updater
        {
            private ImageView image;

            public LevelImage(ImageView image)
            {
                this.image = image;
            }

            public void SetImageState(LoyaltyProgressiLivelliViewModel.ImgStato stato)
            {
                // Every state other than Posteriore keeps full opacity.
                image.Alpha = stato == LoyaltyProgressiLivelliViewModel.ImgStato.Posteriore ? 0.4f : 1f;
            }
        }
    }
}
