/*
 * Turns a won loyalty prize into calls on a view-side updater, so the view receives ready-made
 * strings and QR pixels and does no formatting itself. The constructor stores the updater, and
 * UpdateLayout pushes the shared prize fields and then branches on the display mode: a prize still
 * to collect shows instructions, a deadline and a QR code, while a collected one shows its pickup
 * date and hides the QR. Date fields arrive as text in one fixed invariant format; any that fail
 * to parse are shown as "-". After DisposeEx clears the updater, UpdateLayout can no longer be
 * called.
 */
using System;
using System.Globalization;
using EvtaNix.Libs.Models;
using EvtaNix.Libs;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Libs;

namespace EvtaNix.ShoppingCenter.Managers
{
    public class LoyaltyDettaglioPremioVintoViewModel : IViewModel
    {
        #region Interfaces
        /// <summary>
        /// Implemented by the view; each boolean argument says whether that element is shown, and
        /// the strings are already formatted for display.
        /// </summary>
        public interface ILoyaltyDettaglioPremioVintoViewModel
        {
            void SetNomePremio(string nomePremio);
            void SetDescrizione(string descrizione);
            void SetIstruzioni(Boolean visibility, string istruzioni);
            void SetImage(string imgUrl);
            void SetCodiceRitiro(string codice);
            void SetTermineRitiro(Boolean visibility, string data);            
            void SetDataAssegnato(string label, string data);
            void SetDataRitiro(Boolean visibility, string label, string data);
            void SetQRCodeImage(Boolean visibility, byte[] pixels);
        }
        #endregion

        #region Vars
        /// <summary>
        /// Set by the constructor and cleared by DisposeEx; UpdateLayout calls it without a null
        /// check, so it must be non-null when layout runs.
        /// </summary>
        private ILoyaltyDettaglioPremioVintoViewModel updater;
        #endregion
        
        #region Public Methods
        public LoyaltyDettaglioPremioVintoViewModel(ILoyaltyDettaglioPremioVintoViewModel updater)
        {
            this.updater = updater;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void DisposeEx()
        {
            this.updater = null;
        }

        public void SetEvents()
        {

        }

        public void UnsetEvents()
        {

        }

        /// <summary>
        /// The scaleFactor only sizes the QR code: 180 * 1.5 gives 270, and 180 * 1.333 gives
        /// 239.94, which Convert.ToInt32 rounds to 240.
        /// </summary>
        public void UpdateLayout(TPremioVinto premioVinto, TipoVisualizzazionePremioVintoEnum tipoVisualizzazione, Single scaleFactor)
        {
            this.updater.SetNomePremio(premioVinto.Info.titolo);
            this.updater.SetDescrizione(premioVinto.Info.descrizione);
            this.updater.SetImage(premioVinto.Info.imgPremio);
            this.updater.SetCodiceRitiro(premioVinto.Info.codRitiro);

            // There is no default branch, so any other mode sets only the four common fields and
            // leaves instructions, dates and the QR code as they were.
            switch (tipoVisualizzazione)
            {
                case TipoVisualizzazionePremioVintoEnum.DaRitirare:
                    this.updater.SetIstruzioni(!string.IsNullOrEmpty(premioVinto.Info.istruzioniRitiroPremio), premioVinto.Info.istruzioniRitiroPremio);

                    DateTime vincita;
                    // The exact pattern needs the time part too, so a value holding only the date
                    // fails here and "-" is shown instead.
                    if (DateTime.TryParseExact(premioVinto.Info.timeVincita, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out vincita))
                    {
                        this.updater.SetDataAssegnato("Assegnato il: ", EvtaNix.Libs.Utils.CreateItalianDateString(vincita.Day.ToString(), vincita.Month.ToString(), vincita.Year.ToString()));

                    }
                    else
                    {
                        this.updater.SetDataAssegnato("Assegnato il: ", "-");
                    }

                    string termine = "";
                    DateTime scadenza;
                    if (DateTime.TryParseExact(premioVinto.Info.dataUltimaRitiroPremio, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out scadenza))
                    {
                        // The comparison is against the current local time, not the start of the
                        // day, so a deadline earlier today already counts as expired.
                        if (scadenza.CompareTo(DateTime.Now) >=0)
                        {
                            termine = EvtaNix.Libs.Utils.CreateItalianDateString(scadenza.Day.ToString(), scadenza.Month.ToString(), scadenza.Year.ToString());
                        }
                        else
                        {
                            termine = "TERMINE SCADUTO";
                        }

                    }
                    else
                    {
                        termine = "-";
                    }
                    // The deadline row stays visible in this mode even when it only holds "-".
                    this.updater.SetTermineRitiro(true, termine);

                    this.updater.SetDataRitiro(false, "", "");
                    // The QR code encodes the same pickup code that SetCodiceRitiro shows as text.
                    this.updater.SetQRCodeImage(true, EvtaNix.ShoppingCenter.Libs.Utils.CreateQRCodeFromString(premioVinto.Info.codRitiro, Convert.ToInt32(180 * scaleFactor)));
                    break;

                case TipoVisualizzazionePremioVintoEnum.Ritirato:
                    // A collected prize needs no instructions or deadline, so both are hidden.
                    this.updater.SetIstruzioni(false, "");
                    this.updater.SetTermineRitiro(false, "");

                    DateTime vincitaDtmp;
                    if (DateTime.TryParseExact(premioVinto.Info.timeVincita, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out vincitaDtmp))
                    {
                        this.updater.SetDataAssegnato("Assegnato il: ", EvtaNix.Libs.Utils.CreateItalianDateString(vincitaDtmp.Day.ToString(), vincitaDtmp.Month.ToString(), vincitaDtmp.Year.ToString()));

                    }
                    else
                    {
                        this.updater.SetDataAssegnato("Assegnato il: ", "-");
                    }

                    DateTime ritiro;
                    if (DateTime.TryParseExact(premioVinto.Info.timeRitiro, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out ritiro))
                    {
                        this.updater.SetDataRitiro(true, "Ritirato il: ", EvtaNix.Libs.Utils.CreateItalianDateString(ritiro.Day.ToString(), ritiro.Month.ToString(), ritiro.Year.ToString()));

                    }
                    else
                    {
                        // The pickup row is still shown, with "-", when timeRitiro does not parse.
                        this.updater.SetDataRitiro(true, "Ritirato il: ", "-");
                    }

                    // Null pixels go together with a false visibility flag, so the view hides the
                    // QR code without reading them.
                    this.updater.SetQRCodeImage(false, null);
                    break;
            }
        }
        #endregion
    }
}
