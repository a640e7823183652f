/*
 * Fills the detail view of a TPremioVinto through an IUpdater that the view implements.
 * UpdateLayout first writes the common fields, then branches on the display type. A prize still to
 * collect shows instructions, booking date, collection deadline and a QR code of its pickup code.
 * A collected one shows booking and collection dates and hides the rest. DisposeEx drops the
 * updater, after which UpdateLayout would throw.
 */
using System;
using EvtaNix.Libs;
using EvtaNix.Libs.Abstract;
using EvtaNix.Libs.Models;
using EvtaNix.Libs.Models.UI;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Libs;
using ZXing;

namespace EvtaNix.ShoppingCenter.Features.PremiVinti.Models
{
    public class PremiVintiDettagliViewModel : IViewModel
    {
        private IUpdater updater;

        public PremiVintiDettagliViewModel(IUpdater updater)
        {
            this.updater = updater;
        }

        public void DisposeEx()
        {
            updater = null;
        }

        public void SetEvents()
        {
        }

        public void UnsetEvents()
        {
        }

        /// <summary>
        /// Requires non-null premioVinto and Info. Common fields go first, then the switch sets the
        /// rows that depend on the display type. A type other than the two handled cases leaves
        /// those rows as they were.
        /// </summary>
        public void UpdateLayout(TPremioVinto premioVinto, TipoVisualizzazionePremioVintoEnum tipoVisualizzazione, float scaleFactor)
        {

            // The campaign row is visible only for a non-empty campaign name.
            updater.SetNomeCampagna(!string.IsNullOrEmpty(premioVinto.Info.campagna),premioVinto.Info.campagna);
            updater.SetNomePremio(premioVinto.Info.titolo);
            updater.SetDescrizione(premioVinto.Info.descrizione);
            updater.SetImage(premioVinto.Info.imgPremio);
            updater.SetCodiceRitiro(premioVinto.Info.codRitiro);
        
            switch (tipoVisualizzazione)
            {

                case TipoVisualizzazionePremioVintoEnum.DaRitirare:

                    // Instructions show only when present; empty or null text hides them.
                    updater.SetIstruzioni(!string.IsNullOrEmpty(premioVinto.Info.istruzioniRitiroPremio), premioVinto.Info.istruzioniRitiroPremio);

                    // Only text exactly in the yyyy-MM-dd HH:mm:ss shape parses; null or any other
                    // shape shows "-". Day, month and year are passed as unpadded strings, so
                    // month 5 arrives as "5", not "05".
                    if (DateTime.TryParseExact(
                           premioVinto.Info.timeVincita,
                           "yyyy-MM-dd HH:mm:ss",
                           System.Globalization.CultureInfo.InvariantCulture,
                           System.Globalization.DateTimeStyles.None,
                           out DateTime dataVincita))
                    {
						updater.SetDataAssegnato("Prenotato il: ", 
						EvtaNix.Libs.Utils.CreateItalianDateString(dataVincita.Day.ToString(), dataVincita.Month.ToString(), dataVincita.Year.ToString()));
                    }
                    else
                    {
						updater.SetDataAssegnato("Prenotato il: ", "-");
                    }

                    string dataTermineString = "";

                    if (DateTime.TryParseExact(
                          premioVinto.Info.dataUltimaRitiroPremio,
                          "yyyy-MM-dd HH:mm:ss",
                          System.Globalization.CultureInfo.InvariantCulture,
                          System.Globalization.DateTimeStyles.None,
                          out DateTime dataUltimaRitiro))
                    {
                        // Ticks are compared regardless of DateTimeKind, so the parsed deadline is
                        // read as local time. A deadline equal to now or later shows its date, and
                        // an earlier one shows TERMINE SCADUTO.
                        if (dataUltimaRitiro.CompareTo(DateTime.Now) >= 0)
						{
							dataTermineString = EvtaNix.Libs.Utils.CreateItalianDateString(dataUltimaRitiro.Day.ToString(), dataUltimaRitiro.Month.ToString(), dataUltimaRitiro.Year.ToString());
                        }
                        else
                        {
                            dataTermineString = "TERMINE SCADUTO";
                        }
                    }
                    else
                    {
                        dataTermineString = "-";
                    }

                    updater.SetTermineRitiro(true, dataTermineString);
                    // The collection-date row stays hidden until the prize is collected. The QR
                    // code below encodes codRitiro, and at scaleFactor 2 its side is 360.
                    updater.SetDataRitiro(false, "", "");

                    // The QR side is 180 scaled by scaleFactor and rounded by Convert.ToInt32.
                    updater.SetQRCodeImage(true, Libs.Utils.CreateQRCodeFromString(premioVinto.Info.codRitiro, Convert.ToInt32(180 * scaleFactor)));





                    break;

                // Collected prizes hide instructions, deadline and QR code. The collection row is
                // always visible and shows "-" when timeRitiro does not parse.
                case TipoVisualizzazionePremioVintoEnum.Ritirato:




                    updater.SetIstruzioni(false, "");
                    updater.SetTermineRitiro(false, "");

                

                    if (DateTime.TryParseExact(
                           premioVinto.Info.timeVincita,
                           "yyyy-MM-dd HH:mm:ss",
                           System.Globalization.CultureInfo.InvariantCulture,
                           System.Globalization.DateTimeStyles.None,
                           out DateTime dataVincita1))
                    {
                        updater.SetDataAssegnato("Prenotato il: ", 
						EvtaNix.Libs.Utils.CreateItalianDateString(dataVincita1.Day.ToString(), dataVincita1.Month.ToString(), dataVincita1.Year.ToString()));
                    }
                    else
                    {
						updater.SetDataAssegnato("Prenotato il: ", "-");
                    }

                    if (DateTime.TryParseExact(
                           premioVinto.Info.timeRitiro,
                           "yyyy-MM-dd HH:mm:ss",
                           System.Globalization.CultureInfo.InvariantCulture,
                           System.Globalization.DateTimeStyles.None,
                           out DateTime dataRitiro))
                    {
                        updater.SetDataRitiro(true, "Ritirato il: ", 
						EvtaNix.Libs.Utils.CreateItalianDateString(dataRitiro.Day.ToString(), dataRitiro.Month.ToString(), dataRitiro.Year.ToString()));
                    }
                    else
                    {
                        updater.SetDataRitiro(true, "Ritirato il: ", "-");
                    }


                    updater.SetQRCodeImage(false, null);
                    break;

            }
        }


        /// <summary>
        /// Implemented by the detail view. Each bool argument sets whether the matching row is
        /// visible, and SetQRCodeImage gets the image bytes, or null when hidden.
        /// </summary>
        public interface IUpdater
        {
            void SetNomeCampagna(bool visibility, string nomeSezione);
            void SetNomePremio(string nomePremio);
            void SetDescrizione(string descrizione);
            void SetIstruzioni(bool visibility, string istruzioni);
            void SetImage(string imgUrl);
            void SetCodiceRitiro(string codice);
            void SetTermineRitiro(bool visibility, string data);
            void SetDataAssegnato(string label, string data);
            void SetDataRitiro(bool visibility, string label, string data);
            void SetQRCodeImage(bool visibility, byte[] pixels);
		}
    }
}
