/*
 * Lets a user renew marketing and profiling consents; the updater supplies a save button, two
 * check boxes and a success message. The constructor caches those controls, SetEvents and
 * UnsetEvents hook and unhook the save click, and DisposeEx drops every reference. On save, the
 * stored user's data is resent, and a successful response clears both renewal flags, saves the
 * user and shows the message.
 */
using System;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs.Models;
using EvtaNix.Libs.Models.UI;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.ViewModels
{
    public class LoginAggiornaConsensiViewModel : IViewModel
    {
        public interface IUpdater
        {
            IButton BtnSalva { get; }
            ICheck CkMarkering { get; }
            ICheck CkProfilazione { get; }
            string MsgSuccess { get; }
        }

        IUpdater updater;
        IPage owner;

        private IButton BtnSalva;
        private ICheck CkMarkering;
        private ICheck CkProfilazione;

        public LoginAggiornaConsensiViewModel(IPage owner, IUpdater updater)
        {
            this.updater = updater;
            this.owner = owner;

            // Controls are cached at construction, so later changes to the updater's properties
            // are not seen.
            this.BtnSalva = this.updater.BtnSalva;
            this.CkMarkering = this.updater.CkMarkering;
            this.CkProfilazione = this.updater.CkProfilazione;
        }

        /// <summary>
        /// Call after UnsetEvents: once the button field is null, UnsetEvents would throw.
        /// </summary>
        public void DisposeEx()
        {
            this.updater = null;
            this.owner = null;

            this.BtnSalva = null;
            this.CkMarkering = null;
            this.CkProfilazione = null;
        }

        public async Task InitAsync()
        {
            // Loads the mall only when none is stored yet; later calls skip the load.
            if (TMallManager.StoredMall == null)
            {
                await TMallManager.MallAsync();
            }
        }

        public void SetEvents()
        {
            this.BtnSalva.OnClicked += this.BtnSalva_OnClicked;
        }

        public void UnsetEvents()
        {
            this.BtnSalva.OnClicked -= this.BtnSalva_OnClicked;
        }

        private async void BtnSalva_OnClicked(object sender, EventArgs e)
        {
            WSResponseEntity<InfoUser> wSResponse = null;

            string nome = TUser.SharedInstance.Name;
            string cognome = TUser.SharedInstance.Surname;
            string phone = TUser.SharedInstance.Phone;
            string email = TUser.SharedInstance.Email;
            // Reparses the stored yyyy-MM-dd birth date and reformats it with '/' separators
            // before sending.
            string data = EvtaNix.Utils.ValidateUtils.DateToString(EvtaNix.Utils.ValidateUtils.TDateTimeFromString(TUser.SharedInstance.DataNascita, new string[] { "yyyy-MM-dd" }).DateTime, '/', true, false, false);
            string gender = TUser.SharedInstance.Sesso;
            string cap = TUser.SharedInstance.Cap;
            string city = TUser.SharedInstance.Localita;

            bool comunicazioneTerzi = TUser.SharedInstance.ComunicazioneTerzi;
            string rpwd = "";

            // A consent flagged for renewal takes its check box value; otherwise the stored value
            // is resent unchanged, e.g. marketing not due for renewal keeps Marketing.
            bool privacy_3 = TUser.SharedInstance.IsConsensoMarketingDaRinnovare? this.CkMarkering.Checked : TUser.SharedInstance.Marketing;

            bool privacy_6 = TUser.SharedInstance.IsConsensoProfilazioneDaRinnovare ? this.CkProfilazione.Checked : TUser.SharedInstance.ConsensoProfilazione;
	
            try
            {
                wSResponse = await TLoginManager.SaveUser(owner, false, nome, cognome, phone, email, privacy_3, data, cap, city, gender, comunicazioneTerzi, privacy_6, rpwd, false);
            }
            catch { }
	
            // A thrown error leaves wSResponse null, and CheckResponse receives it; the flags are
            // cleared only when CheckResponse returns true.
            if (this.owner.CheckResponse(wSResponse, false, false, -1))
            {
                // Both flags are cleared, even one that was not flagged, and then persisted.
                TUser.SharedInstance.IsConsensoMarketingDaRinnovare = false;
                TUser.SharedInstance.IsConsensoProfilazioneDaRinnovare = false;
                TUser.SharedInstance.SaveToDB();
                this.owner.ShowAlert(this.updater.MsgSuccess, 101, "", "", 18);
            }
        }
    }
}
