/*
 * Feeds a ViewPager2 with one image page per list entry. Each page's image loads from the ImgUrl
 * of an Item, with a placeholder when there is none. A tap on any page raises the one OnClick
 * event. Every holder the adapter creates is kept in a list, so DisposeEx can unhook the click
 * handlers and dispose the images before it drops its references.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Pages of a ViewPager2, one image each; a tap on any page raises OnClick.
    /// </summary>
    public class ImagePageAdapter : RecyclerView.Adapter
    {
        private PageBase owner;
        private List<ITableItem> itemList;
        /// <summary>
        /// Holds every holder ever created, not just the visible ones, so DisposeEx reaches them
        /// all.
        /// </summary>
        private List<ImageViewHolder> holders = new List<ImageViewHolder>();

        public EventHandler OnClick { get; set; }

        public ImagePageAdapter(PageBase owner, List<ITableItem> itemList)
        {
            this.owner = owner;
            this.itemList = itemList;
        }

        /// <summary>
        /// After DisposeEx sets itemList to null, the pager sees zero pages instead of a null
        /// reference.
        /// </summary>
        public override int ItemCount => itemList?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_image_page, parent, false);
            ImageViewHolder holder = new ImageViewHolder(view);
            holder.ImgPage.Click += ImgPage_Click;
            holders.Add(holder);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // An entry that is not an Item gives null here, and a null URL loads the placeholder.
            Item item = itemList[position] as Item;
            ((ImageViewHolder)holder).ImgPage.LoadImage(item?.ImgUrl, Resource.Drawable.ic_noimage);
        }

        private void ImgPage_Click(object sender, EventArgs e)
        {
            // The sender is the adapter and no position is passed, so a listener cannot tell which
            // page was tapped.
            OnClick?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Unhooks before disposing each image, then clears the list and the handler, so no tap
        /// reaches a torn-down adapter.
        /// </summary>
        public void DisposeEx()
        {
            foreach (ImageViewHolder holder in holders)
            {
                holder.ImgPage.Click -= ImgPage_Click;
                holder.ImgPage.DisposeEx();
            }
            holders.Clear();
            OnClick = null;
            owner = null;
            itemList = null;
        }

        public class Item : ITableItem
        {
            public string ImgUrl { get; set; }

            public bool IsFooter => false;

            public void DisposeEx()
            {
            }
        }

        class ImageViewHolder : RecyclerView.ViewHolder
        {
            public ProgressImageView ImgPage { get; }

            public ImageViewHolder(View itemView) : base(itemView)
            {
                ImgPage = itemView.FindViewById<ProgressImageView>(Resource.Id.imgPage);
            }
        }
    }
}
