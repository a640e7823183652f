using System;
using Android.Views;
using EvtaNix.Libs;

namespace EvtaNix.UI
{
    /// <summary>
    /// Holds one item and its listener so a single view's tap can be passed on as that item.
    /// </summary>
    public class OnClickEventListener : Java.Lang.Object, View.IOnClickListener
    {
        private IOnTableItemClickListener listener;
        private ITableItem contentItem;

        /// <summary>
        /// Конструктор листенера для нажатий на View
        /// </summary>
        /// <param name="contentItem">Данные обрабатываемого элемента</param>
        /// <param name="listener">Листенер обрабатывающий нажатие на элемент</param>
        public OnClickEventListener(ITableItem contentItem, IOnTableItemClickListener listener)
        {
            this.listener = listener;
            this.contentItem = contentItem;
        }

        public void OnClick(View v)
        {
            // A tap after DisposeEx is ignored, because the listener is then null.
            listener?.OnItemClick(contentItem);
        }

        /// <summary>
        /// Drops both references so the view no longer keeps the item or listener alive.
        /// </summary>
        public void DisposeEx()
        {
            listener = null;
            contentItem = null;
        }
    }
}
