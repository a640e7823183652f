/*
 * Shows a thank-you dialog whose only exit is its home button. Clicking the button cancels the
 * dialog. When OnDismissDialog runs, it raises OnClose and then releases the dialog through
 * DisposeEx. The click handler is attached in OnStart and removed in OnStop, so OnCreate must have
 * found the button first.
 */
using Android.OS;
using Android.Widget;
using System;

namespace EvtaNix.ShoppingCenter.Droid
{
    public class DialogCollectionThankyou : DialogBase
    {
        #region oprema

        public EventHandler OnClose { get; set; }

        public static DialogCollectionThankyou Create(Android.Content.Context context)
        {
            return new DialogCollectionThankyou(context);
        }

        LinearLayout btnHome;
        #endregion

        #region constuctor

        public DialogCollectionThankyou(Android.Content.Context context) : base(context)
        {
        }

        #endregion

        #region create

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.dialog_collection_thankyou);

            btnHome = FindViewById<LinearLayout>(Resource.Id.btnHome);

            ResizeLayout();

            // Back presses and outside touches no longer close the dialog, so the home button's
            // Cancel call is the way out.
            this.SetCancelable(false);
        }

        public override void DisposeEx()
        {
            btnHome = null;
            base.DisposeEx();
        }

        #endregion

        #region start/stop

        protected override void OnStart()
        {
            base.OnStart();

            // Paired with the removal in OnStop so that each start adds exactly one handler and
            // none stays on the view after stopping.
            btnHome.Click += BtnHome_Click;
        }

        protected override void OnStop()
        {
            base.OnStop();

            btnHome.Click -= BtnHome_Click;
        }

        #endregion

        #region logika

        private void BtnHome_Click(object sender, EventArgs e)
        {
            Cancel();
        }
        #endregion

        public override void OnDismissDialog(Android.Content.IDialogInterface dialog)
        {
            // Listeners are notified before DisposeEx clears btnHome and the base state.
            OnClose?.Invoke(this, new EventArgs());
            this.DisposeEx();
        }

    }
}
