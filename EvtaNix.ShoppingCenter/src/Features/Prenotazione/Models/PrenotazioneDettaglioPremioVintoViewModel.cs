/*
 * Fills a prize detail view through the view's IPrenotazioneDettaglioPremioVintoViewModel
 * implementation, and defines TPrenotazioneSection, a titled list of TPrenotazionePremio entries.
 * UpdateLayout writes the common fields, then branches on the display type. A prize still to
 * collect shows instructions, booking date, deadline and a QR code of its pickup code. A collected
 * one shows booking and collection dates and hides the rest. DisposeEx drops the updater, after
 * which UpdateLayout would throw.
 */
using System;
using System.Collections.Generic;
using EvtaNix.Libs.Abstract;
using EvtaNix.ShoppingCenter.Libs;
using ZXing;

namespace EvtaNix.ShoppingCenter.Features.Prenotazione.Models
{
    public class PrenotazioneDettaglioPremioVintoViewModel : EvtaNix.Libs.Models.IViewModel
    {
        private IPrenotazioneDettaglioPremioVintoViewModel updater;

		public PrenotazioneDettaglioPremioVintoViewModel(IPrenotazioneDettaglioPremioVintoViewModel updater)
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
        /// Requires non-null premioVinto and Info. The switch has no default, so a display type
        /// other than the two cases leaves the dependent rows unchanged.
        /// </summary>
        public void UpdateLayout(TPremioVinto premioVinto, Enums.TipoVisualizzazionePremioVintoEnum tipoVisualizzazione, float scaleFactor)
		{
			// The section row shows dataEventoStr and is hidden when that text is empty or null.
			this.updater.SetNomeSezione(!string.IsNullOrEmpty(premioVinto.Info.dataEventoStr), premioVinto.Info.dataEventoStr);
			this.updater.SetNomePremio(premioVinto.Info.titolo);
			this.updater.SetDescrizione(premioVinto.Info.descrizione);
			this.updater.SetImage(premioVinto.Info.imgPremio);
			this.updater.SetCodiceRitiro(premioVinto.Info.codRitiro);

			switch (tipoVisualizzazione)
			{

				case Enums.TipoVisualizzazionePremioVintoEnum.DaRitirare:

					this.updater.SetIstruzioni(!string.IsNullOrEmpty(premioVinto.Info.istruzioniRitiroPremio), premioVinto.Info.istruzioniRitiroPremio);

					// Only text exactly in the yyyy-MM-dd HH:mm:ss shape parses, and null or any
					// other shape shows "-". Parts go out unpadded, so day 7 arrives as "7".
					if (DateTime.TryParseExact(
						   premioVinto.Info.timeVincita,
						   "yyyy-MM-dd HH:mm:ss",
						   System.Globalization.CultureInfo.InvariantCulture,
						   System.Globalization.DateTimeStyles.None,
						   out DateTime dataVincita))
					{
						this.updater.SetDataAssegnato("Prenotato il: ",
						EvtaNix.Libs.Utils.CreateItalianDateString(dataVincita.Day.ToString(), dataVincita.Month.ToString(), dataVincita.Year.ToString()));
					}
					else
					{
						this.updater.SetDataAssegnato("Prenotato il: ", "-");
					}

					string dataTermineString = "";

					if (DateTime.TryParseExact(
						  premioVinto.Info.dataUltimaRitiroPremio,
						  "yyyy-MM-dd HH:mm:ss",
						  System.Globalization.CultureInfo.InvariantCulture,
						  System.Globalization.DateTimeStyles.None,
						  out DateTime dataUltimaRitiro))
					{
						// Ticks are compared regardless of DateTimeKind, so the deadline counts as
						// local time. A deadline at or after now shows its date, and an earlier
						// one shows TERMINE SCADUTO.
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

					this.updater.SetTermineRitiro(true, dataTermineString);
					// The collection-date row stays hidden here. The QR side below is 180 times
					// scaleFactor rounded, so factor 3 gives 540.
					this.updater.SetDataRitiro(false, "", "");

					// genero il qrcode
					this.updater.SetQRCodeImage(true, Libs.Utils.CreateQRCodeFromString(premioVinto.Info.codRitiro, Convert.ToInt32(180 * scaleFactor)));

					break;

				// Collected prizes hide instructions, deadline and QR code. The collection row
				// always shows, with "-" when timeRitiro does not parse.
				case Enums.TipoVisualizzazionePremioVintoEnum.Ritirato:



					this.updater.SetIstruzioni(false, "");
					this.updater.SetTermineRitiro(false, "");


					if (DateTime.TryParseExact(
						   premioVinto.Info.timeVincita,
						   "yyyy-MM-dd HH:mm:ss",
						   System.Globalization.CultureInfo.InvariantCulture,
						   System.Globalization.DateTimeStyles.None,
						   out DateTime dataVincita1))
					{
						this.updater.SetDataAssegnato("Prenotato il: ",
						EvtaNix.Libs.Utils.CreateItalianDateString(dataVincita1.Day.ToString(), dataVincita1.Month.ToString(), dataVincita1.Year.ToString()));
					}
					else
					{
						this.updater.SetDataAssegnato("Prenotato il: ", "-");
					}

					if (DateTime.TryParseExact(
						   premioVinto.Info.timeRitiro,
						   "yyyy-MM-dd HH:mm:ss",
						   System.Globalization.CultureInfo.InvariantCulture,
						   System.Globalization.DateTimeStyles.None,
						   out DateTime dataRitiro))
					{
						this.updater.SetDataRitiro(true, "Ritirato il: ",
						EvtaNix.Libs.Utils.CreateItalianDateString(dataRitiro.Day.ToString(), dataRitiro.Month.ToString(), dataRitiro.Year.ToString()));
					}
					else
					{
						this.updater.SetDataRitiro(true, "Ritirato il: ", "-");
					}

					this.updater.SetQRCodeImage(false, null);
					break;

			}

			
        }


		/// <summary>
		/// Implemented by the view. Each bool sets the matching row's visibility, and
		/// SetQRCodeImage receives image bytes, or null when hidden.
		/// </summary>
		public interface IPrenotazioneDettaglioPremioVintoViewModel
        {
            void SetNomeSezione(bool visibility, string nomeSezione);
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


    /// <summary>
    /// Groups TPrenotazionePremio entries under a title; the list starts empty and cannot be
    /// replaced from outside.
    /// </summary>
    public class TPrenotazioneSection
    {
        public string Titolo { get; set; }

        public List<Http.Models.TPrenotazionePremio> AwardList { get; private set; } = new List<Http.Models.TPrenotazionePremio>();

        public TPrenotazioneSection()
        {
        }

        /// <summary>
        /// Appends without checks, so duplicates and null entries are kept in arrival order.
        /// </summary>
        public void AddPremio(Http.Models.TPrenotazionePremio info)
        {
            AwardList.Add(info);
        }
    }
}
