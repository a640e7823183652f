using System;
using Android.App;
using Android.Content;
using Android.Views;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Dialog base: OnDismissDialog runs once when the dialog goes away, ResizeLayout fits it to
    /// the screen width.
    /// </summary>
    public class DialogBase : Dialog
    {
        public DialogBase(Context context) : base(context)
        {
            DismissEvent += DialogBase_DismissEvent;
        }

        private void DialogBase_DismissEvent(object sender, EventArgs e)
        {
            DismissEvent -= DialogBase_DismissEvent;
            OnDismissDialog(this);
        }

        /// <summary>
        /// The dialog takes the screen width less 20dp on each side; its height follows its content.
        /// </summary>
        protected void ResizeLayout()
        {
            float density = Context.Resources.DisplayMetrics.Density;
            int width = Context.Resources.DisplayMetrics.WidthPixels - Convert.ToInt32(40 * density);
            Window?.SetLayout(width, ViewGroup.LayoutParams.WrapContent);
        }

        public virtual void OnDismissDialog(IDialogInterface dialog)
        {
        }

        public virtual void DisposeEx()
        {
        }
    }
}
