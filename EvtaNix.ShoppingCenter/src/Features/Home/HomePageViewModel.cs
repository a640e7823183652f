/*
 * Prepares the home page by greeting the logged user in the NomeUser label and loading the current
 * mall. InitAsync shows the owner's loader and sets the greeting from TUser.SharedInstance. It
 * then awaits LoadData on a worker thread and asks TMallManager to update the Campagne section of
 * CurrentMall. Each stage catches its own exception and sends a crash report, so one failing stage
 * does not stop the next.
 */
using System;
using System.Threading.Tasks;

using EvtaNix.Libs;
using EvtaNix.Libs.Abstract;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.Models.UI;
using EvtaNix.ShoppingCenter.Http;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Libs;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Features.Home
{
	public class HomePageViewModel : EvtaNix.Libs.Models.IViewModel
	{
		private IUpdater updater;
		private IPage owner;


        private bool IsInitialized = false;
        private bool initializing = false;
        private bool lastUserIsLogged = false;

        private ILabel NomeUser;

		public TMall CurrentMall { get; private set; }

        public HomePageViewModel(IPage owner, IUpdater updater)
        {
			this.updater = updater;
			this.owner = owner;

            this.NomeUser = updater.NomeUser;
		}

        /// <summary>
        /// Disposes the label taken from the updater in the constructor; a null label is skipped.
        /// </summary>
        public void DisposeEx()
        {
            this.NomeUser?.Dispose();
		}

        public void SetEvents()
        {
        }

        public void UnsetEvents()
        {
        }


		public async Task InitAsync(IAdapter adapter)
		{
			owner.ShowLoader();

            try {
                // A missing shared user counts as logged out, which clears the label.
                this.lastUserIsLogged = TUser.SharedInstance != null ? TUser.SharedInstance.IsLogged : false;
                if (this.lastUserIsLogged)
                {
                    this.NomeUser.Text = $"Ciao\n{TUser.SharedInstance.NomeCorto}";
                }
                else
                {
                    this.NomeUser.Text = "";
                }
            } catch (Exception x) {
                ApplicationManager.SendCrashReport(x);
            }


			try
            {
				this.initializing = true;
				// Task.Run unwraps the returned task, so this await lasts until LoadData and its
				// own await finish.
				await Task.Run(() => LoadData());

            } catch (Exception e) {
                ApplicationManager.SendCrashReport(e);
            }


            try {
                
                // Runs even after LoadData failed, passing CurrentMall as it stands, which may be
                // null.
                await Task.Run(() => TMallManager.UpdateMallSection(this.CurrentMall, SectionType.Campagne, false));

			} catch (Exception e) {
				ApplicationManager.SendCrashReport(e);
			}
		}

		/// <summary>
		/// Returns false when reading the mall throws or yields null; IsInitialized is set only on
		/// success.
		/// </summary>
		private async Task<bool> LoadData()
		{
			// load Mall
			try {
                this.CurrentMall = await TMallManager.MallAsync();
                if (this.CurrentMall == null) return false;
            } catch (Exception e) {
				ApplicationManager.SendCrashReport(e);
				return false;
			}

            this.IsInitialized = true;

            return true;
		}


		/// <summary>
		/// Of these members, this class reads only NomeUser, once, in the constructor.
		/// </summary>
		public interface IUpdater
		{
			void PrenotazioneViewModel_SetBackButtonVisibility(bool visibility);
			void PrenotazioneViewModel_Back();

			void PrenotazioneViewModel_ShowSelezionePremioRiepilogo(int numSelezionati, string premioStr);

			ILabel NomeUser { get; }
		}
	}
}
