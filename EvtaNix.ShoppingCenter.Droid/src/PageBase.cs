/*
 * Gives every page a fixed lifecycle. OnCreate calls Initialize. Each resume calls SetEvents, each
 * pause calls UnsetEvents, and OnDestroy calls DisposeEx(true). On the first resume it starts
 * DataLoader.LoadData, when a subclass supplies a loader. It also offers a toolbar whose left
 * button acts as back, a loader view toggled on the UI thread, and one-button alerts that report
 * their tag to OnAlertDismiss when closed.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using EvtaNix.Libs.DataLayer;
using EvtaNix.Libs.Extensions;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Activity base: Initialize on create, SetEvents/UnsetEvents on resume/pause, DataLoader on the
    /// first resume, DisposeEx on destroy; toolbar, loader and alerts.
    /// </summary>
    public class PageBase : FragmentActivity
    {
        /// <summary>
        /// Set before the load starts, so a resume during a slow load does not start a second one;
        /// it is per activity instance.
        /// </summary>
        private bool dataLoaded;
        private TextView txtActionBarTitle;

        public virtual IDataLoader DataLoader => null;

        /// <summary>
        /// Found only by SetToolBar; stays null on pages that never call it, and after DisposeEx.
        /// </summary>
        public View btnActionBarLeftButton { get; private set; }

        public int DisplayWidth => Resources.DisplayMetrics.WidthPixels;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Subclasses set their content view in Initialize, so it runs right after the base
            // OnCreate.
            Initialize();
        }

        public virtual void Initialize()
        {
        }

        protected override void OnResume()
        {
            base.OnResume();
            SetEvents();
            if (!dataLoaded && DataLoader != null)
            {
                dataLoaded = true;
                // OnResume does not await the task, so it returns at once while the load goes on.
                DataLoader.LoadData().RunAndContinue();
            }
        }

        protected override void OnPause()
        {
            UnsetEvents();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            DisposeEx(true);
            base.OnDestroy();
        }

        public virtual void SetEvents()
        {
            // Hooked on every resume and unhooked on every pause, so the handler is attached at
            // most once.
            if (btnActionBarLeftButton != null)
                btnActionBarLeftButton.Click += BtnActionBarLeftButton_Click;
        }

        public virtual void UnsetEvents()
        {
            if (btnActionBarLeftButton != null)
                btnActionBarLeftButton.Click -= BtnActionBarLeftButton_Click;
        }

        public virtual void DisposeEx(bool dismissController)
        {
            btnActionBarLeftButton = null;
            txtActionBarTitle = null;
        }

        public void SetToolBar(string title, string subTitle = null, bool showBack = true)
        {
            Title = title;
            txtActionBarTitle = FindViewById<TextView>(Resource.Id.txtActionBarTitle);
            btnActionBarLeftButton = FindViewById<View>(Resource.Id.btnActionBarLeftButton);
            if (txtActionBarTitle != null)
                txtActionBarTitle.Text = string.IsNullOrEmpty(subTitle) ? title : title + "\n" + subTitle;
            if (btnActionBarLeftButton != null)
                btnActionBarLeftButton.Visibility = showBack ? ViewStates.Visible : ViewStates.Gone;
        }

        private void BtnActionBarLeftButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        public void ShowLoader()
        {
            // Posted to the UI thread, so loaders can be toggled from async continuations.
            RunOnUiThread(() => SetLoaderVisibility(ViewStates.Visible));
        }

        public void HideLoader()
        {
            RunOnUiThread(() => SetLoaderVisibility(ViewStates.Gone));
        }

        private void SetLoaderVisibility(ViewStates state)
        {
            // Looked up on each call; a layout without Resource.Id.loader makes this a no-op.
            View loader = FindViewById<View>(Resource.Id.loader);
            if (loader != null)
                loader.Visibility = state;
        }

        /// <summary>
        /// An alert with one button; however it closes, OnAlertDismiss gets the tag.
        /// </summary>
        public void ShowAlert(string message, int tag = -1, string title = "", string button = "", int textSize = 18)
        {
            RunOnUiThread(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                if (!string.IsNullOrEmpty(title))
                    builder.SetTitle(title);
                builder.SetMessage(message);
                // Not cancelable, so back or a tap outside does not close it; only the button
                // does.
                builder.SetCancelable(false);
                // The empty handler still gives the button, and the dialog closes when it is
                // pressed.
                builder.SetPositiveButton(string.IsNullOrEmpty(button) ? GetString(Resource.String.txt_ok) : button, (s, e) => { });
                AlertDialog dialog = builder.Create();
                // DismissEvent fires however the dialog closes, so OnAlertDismiss always gets the
                // tag, which is -1 by default.
                dialog.DismissEvent += (s, e) => OnAlertDismiss(tag);
                dialog.Show();
            });
        }

        public virtual void OnAlertDismiss(int tag)
        {
        }
    }
}
