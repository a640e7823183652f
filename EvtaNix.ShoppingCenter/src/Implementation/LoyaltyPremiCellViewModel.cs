/*
 * Turns one prize entry from a loyalty list into display calls on a view-side updater. The
 * constructor stores the updater, and Bind takes the prize behind the item and works out its
 * title, badge, draw number, points and date range. It then pushes each value through the updater
 * interface. Whether the prize is past is worked out from its dates and sets both the image and
 * the text color. Bind needs the updater set, so it cannot run after DisposeEx has cleared it.
 */
using System;
using System.Threading.Tasks;
using EvtaNix.UI;
using EvtaNix.ShoppingCenter.Enums;

namespace EvtaNix.ShoppingCenter.Implementation
{
    public class LoyaltyPremiCellViewModel
    {
        public LoyaltyPremiCellViewModel(ILoyaltyPremiCellViewModel updater)
        {
            this.updater = updater;
        }

        /// <summary>
        /// Receives every Bind result. DisposeEx sets it to null.
        /// </summary>
        private ILoyaltyPremiCellViewModel updater;

        public void DisposeEx()
        {
            this.updater = null;
        }

        public void Bind(PremioItemBase contentItem)
        {
            bool premioPassato = false;

            TAward premioItem = null;
            // Only these three subtypes supply a prize. For any other subtype premioItem stays
            // null, so the Info reads below require one of them.
            if (contentItem is PremioItem item)
            {
                premioItem = item.Premio;
            }
            else if (contentItem is PremioSingoloItem singoloItem)
            {
                premioItem = singoloItem.Premio;
            }
            else if (contentItem is PremioSingoloCashbackItem cashbackItem)
            {
                premioItem = cashbackItem.Premio;
            }
            
            // SingleContent items put the draw number before a positive title, e.g. nroInPalio 3
            // and titolo "Borsa" give "N.3 - Borsa". All other item types show the title alone.
            if (contentItem.TipoItem == TipoPremioTableItem.SingleContent)
            {
                if (premioItem.Info.nroInPalio > 0)
                    this.updater.LoyaltyPremioUpdater_SetNomePremio("N." + premioItem.Info.nroInPalio.ToString() + " - " + premioItem.Info.titolo);
                else
                    this.updater.LoyaltyPremioUpdater_SetNomePremio(premioItem.Info.titolo);
            }
            else
            {
                this.updater.LoyaltyPremioUpdater_SetNomePremio(premioItem.Info.titolo);
            }
            
            // The badge shows only when the selected count is above zero, though the count is
            // always passed.
            this.updater.LoyaltyPremioUpdater_SetBadge(premioItem.Info.numSelezionati > 0, premioItem.Info.numSelezionati);
            this.updater.LoyaltyPremioUpdater_SetNumeriInPalio(premioItem.Info.nroInPalio > 0, "N." + premioItem.Info.nroInPalio.ToString());
            // Points are shown only for the three point-based sections and only when punti is
            // positive.
            this.updater.LoyaltyPremioUpdater_SetPunti(
                ((premioItem.TipoPremioSection == CollectAndWinHomeSectionTypeEnum.CatalogoPremiAPunti) ||
                 (premioItem.TipoPremioSection == CollectAndWinHomeSectionTypeEnum.ClickDay) ||
                 (premioItem.TipoPremioSection == CollectAndWinHomeSectionTypeEnum.UsaIPuntiEVinci)) && 
                 premioItem.Info.punti > 0, premioItem.Info.punti);

            // Dates must match "yyyy-MM-dd HH:mm:ss" in the invariant culture. A start date that
            // fails to parse makes the range "-".
            string DateRange = "";
            if (premioItem.TipoPremioSection == CollectAndWinHomeSectionTypeEnum.ClickDay)
            {
                // ClickDay shows a weekday and one start date. Since DateTime.Today is midnight, a
                // start later on the current day is not before it, so only earlier days count as
                // past.
                if (DateTime.TryParseExact(premioItem.Info.dataInizioAssegnazione, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime StartDate))
                {
                    DateRange = EvtaNix.Libs.Utils.ItalianWeekDays(StartDate.DayOfWeek);
                    DateRange += " " + EvtaNix.Libs.Utils.CreateItalianDateString(StartDate.Day.ToString(), StartDate.Month.ToString(), StartDate.Year.ToString());

                    if (StartDate.CompareTo(DateTime.Today) < 0)
                        premioPassato = true;
                }
                else
                    DateRange = "-";
            }
            else
            {
                if (DateTime.TryParseExact(premioItem.Info.dataInizioAssegnazione, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime StartDate))
                {
                    DateRange = EvtaNix.Libs.Utils.CreateItalianDateString(StartDate.Day.ToString(), StartDate.Month.ToString(), StartDate.Year.ToString());

                    // Estrazione is judged past by its start date alone. Every other section is
                    // judged by its end date below.
                    if (premioItem.TipoPremioSection == CollectAndWinHomeSectionTypeEnum.Estrazione
                        && StartDate.CompareTo(DateTime.Today) < 0)
                        premioPassato = true;
                }
                else
                    DateRange = "-";

                if (premioItem.TipoPremioSection != CollectAndWinHomeSectionTypeEnum.Estrazione)
                {
                    // A parsed end date adds " - " and the end date to the range. A failed parse
                    // adds "-" directly, so two failed dates give "--".
                    if (DateTime.TryParseExact(premioItem.Info.dataFineAssegnazione, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime EndDate))
                    {
                        DateRange += " - " + EvtaNix.Libs.Utils.CreateItalianDateString(EndDate.Day.ToString(), EndDate.Month.ToString(), EndDate.Year.ToString());

                        if (EndDate.CompareTo(DateTime.Today) < 0)
                            premioPassato = true;
                    }
                    else
                        DateRange += "-";
                }
            }

            // The image and the text color take the same past flag, so both show the same state.
            this.updater.LoyaltyPremioUpdater_SetImage(premioItem.Info.imgPremio, premioPassato);
            this.updater.LoyaltyPremioUpdater_SetDatePremio(DateRange);
            this.updater.LoyaltyPremioUpdater_SetTextColor(premioPassato);

            this.updater.LoyaltyPremioUpdater_SetDescrizione(premioItem.Info.descrizione);
        }
        
        /// <summary>
        /// Implemented by the cell view, with one method per visual part. Each boolean argument
        /// decides whether that part is visible.
        /// </summary>
        public interface ILoyaltyPremiCellViewModel
        {
            public void LoyaltyPremioUpdater_SetNomePremio(string nomePremio);
            public void LoyaltyPremioUpdater_SetBadge(bool visibility, int NumSelezionati);
            public void LoyaltyPremioUpdater_SetNumeriInPalio(bool visibility, string nroInPalio);
            public void LoyaltyPremioUpdater_SetPunti(bool visibility, int punti);
            public Task LoyaltyPremioUpdater_SetImage(string? img, bool premioPassato);
            public void LoyaltyPremioUpdater_SetDatePremio(string datePremio);
            public void LoyaltyPremioUpdater_SetTextColor(bool premioPassato);
            public void LoyaltyPremioUpdater_SetDescrizione(string desc);
        }
    }
}
