/*
 * Shows one campaign's gadget section: a single campaign image for a guest, or a paged carousel of
 * infographic images with title and availability count for a logged-in user. Create it with
 * NewInstance, because Update and CreatePageAdapter read Owner for sizing and as the adapter's
 * context, and the XML constructors leave it unset. Initialize inflates the item_gadget layout and
 * wires the image click and a page callback that keeps the indicator in step with the pager.
 * Clicks on the image or on a carousel page are raised as OnClick with this view as sender, and
 * DisposeEx undoes that wiring.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Text;
using Android.Views;
using EvtaNix.Libs.Droid;
using EvtaNix.UI;
using AndroidX.ViewPager2.Widget;

namespace EvtaNix.ShoppingCenter.Droid
{
    public class GadgetSectionView : LinearLayout
    {
        PageBase Owner;

        ProgressImageView img_gadget;
        TextView titolo_gadget;
        TextView sottotitolo_gadget;
        ViewPager2 gadgetViewPager;
        SimpleViewPagerIndicator gadgetPagerIndicator;

        ImagePageAdapter pageAdapter;
        OnPageScrollCallback onPageScrollCallback;

        /// <summary>
        /// Raised for taps on the guest image and on carousel pages; the sender is always this
        /// view, never the tapped child.
        /// </summary>
        public EventHandler OnClick { get; set; }

        public GadgetSectionView(Context context) : base(context)
        {
            Initialize();
        }

        public GadgetSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public GadgetSectionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        public static GadgetSectionView NewInstance(PageBase owner)
        {
            GadgetSectionView view = new GadgetSectionView(owner);
            view.Owner = owner;

            return view;
        }

        void Initialize(IAttributeSet attrs = null)
        {
            Inflate(Context, ShoppingCenter.Droid.Resource.Layout.item_gadget, this);
            img_gadget = FindViewById<ProgressImageView>(ShoppingCenter.Droid.Resource.Id.img_gadget);
            titolo_gadget = FindViewById<TextView>(ShoppingCenter.Droid.Resource.Id.titolo_gadget);
            sottotitolo_gadget = FindViewById<TextView>(ShoppingCenter.Droid.Resource.Id.sottotitolo_gadget);
            gadgetViewPager = FindViewById<ViewPager2>(ShoppingCenter.Droid.Resource.Id.gadgetViewPager);
            gadgetPagerIndicator = FindViewById<SimpleViewPagerIndicator>(ShoppingCenter.Droid.Resource.Id.gadgetPagerIndicator);

            // The callback keeps a reference back to this view so it can reach
            // gadgetPagerIndicator.
            onPageScrollCallback = new OnPageScrollCallback(this);
            gadgetViewPager.RegisterOnPageChangeCallback(onPageScrollCallback);

            img_gadget.Click += ImgView_Click;
        }

        public void DisposeEx()
        {
            // The callback is unregistered before its owner is cleared, so no scroll event reaches
            // it with a null owner; the view fields are nulled afterwards, so nothing else should
            // run on this view later.
            img_gadget.Click -= ImgView_Click;

            gadgetViewPager.UnregisterOnPageChangeCallback(onPageScrollCallback);
            onPageScrollCallback?.DisposeEx();
            onPageScrollCallback = null;

            DisposePageAdapter();

            img_gadget = null;
            titolo_gadget = null;
            sottotitolo_gadget = null;
            gadgetViewPager = null;
            gadgetPagerIndicator = null;
        }

        public void Update(TCampaign campaign, int gadgetDisponibili)
        {
            float density = Owner.Resources.DisplayMetrics.Density;
            // Sets the image height to the display width minus 40 dp; a 1080 px display at density
            // 3 gives 960 px.
            float curWidth = (Owner.DisplayWidth) - (40 * density);
            ViewGroup.LayoutParams imgLayoutParams = img_gadget.LayoutParameters;
            imgLayoutParams.Height = Convert.ToInt32(curWidth);
            img_gadget.LayoutParameters = imgLayoutParams;

            // Login state picks the layout: guests see only the campaign image, logged-in users
            // see the title, availability and carousel instead.
            if(!TUser.SharedInstance.IsLogged)
            {
                img_gadget.Visibility = ViewStates.Visible;

                img_gadget.LoadImage(campaign.Info.img, Resource.Drawable.ic_noimage);

                titolo_gadget.Visibility = ViewStates.Gone;
                sottotitolo_gadget.Visibility = ViewStates.Gone;
                gadgetViewPager.Visibility = ViewStates.Gone;
                gadgetPagerIndicator.Visibility = ViewStates.Gone;
            }
            else
            {
                img_gadget.Visibility = ViewStates.Gone;
                titolo_gadget.Visibility = ViewStates.Visible;
                sottotitolo_gadget.Visibility = ViewStates.Visible;
                gadgetViewPager.Visibility = ViewStates.Visible;
                gadgetPagerIndicator.Visibility = ViewStates.Visible;

                List<ITableItem> itemList = new List<ITableItem>();
                // Each infographic URL becomes one carousel page, in list order.
                foreach (var item in campaign.Info.imgInfografica)
                {
                    ImagePageAdapter.Item curItem = new ImagePageAdapter.Item();
                    curItem.ImgUrl = item;

                    itemList.Add(curItem);
                }

                CreatePageAdapter(itemList);

                // The title holds the upper-cased campaign title and, on a second line, the
                // participation dates.
                titolo_gadget.Text = campaign.Info.titolo.ToUpper() + "\n" + campaign.DatePartecipazione;
                sottotitolo_gadget.Text = Context.GetString(Resource.String.txt_disponibilita_gadget) + " " + gadgetDisponibili;
            }
        }

        /// <summary>
        /// Refreshes only the availability line, leaving title and carousel as they are.
        /// </summary>
        public void UpdateDisponibilita(int gadgetDisponibili)
        {
            sottotitolo_gadget.Text = Context.GetString(Resource.String.txt_disponibilita_gadget) + " " + gadgetDisponibili;
        }


        void ImgView_Click(object sender, EventArgs e)
        {
            OnClick?.Invoke(this, new EventArgs());
        }

        void AdapterClick(object sender, EventArgs e)
        {
            OnClick?.Invoke(this, new EventArgs());
        }

        void CreatePageAdapter(List<ITableItem> itemList)
        {
            // Any previous adapter is detached and released first, so repeated Update calls do not
            // stack click handlers.
            DisposePageAdapter();

            pageAdapter = new ImagePageAdapter(Owner, itemList);
            ViewGroup.LayoutParams pagerLayoutParams = gadgetViewPager.LayoutParameters;
            float density = Owner.Resources.DisplayMetrics.Density;
            // Makes the pager square, with the same width-minus-40-dp size used for the image.
            pagerLayoutParams.Width = Convert.ToInt32(Owner.DisplayWidth - (40 * density));
            pagerLayoutParams.Height = pagerLayoutParams.Width;
            gadgetViewPager.RequestLayout();
            gadgetViewPager.ClipToOutline = true;

            gadgetViewPager.Adapter = pageAdapter;
            gadgetViewPager.Adapter.NotifyDataSetChanged();
            // Each new list restarts at the first page, without animation.
            gadgetViewPager.SetCurrentItem(0, false);
            gadgetViewPager.Invalidate();

            // The indicator gets one page per carousel item.
            gadgetPagerIndicator.Pages = itemList.Count;

            pageAdapter.OnClick += AdapterClick;
        }

        void DisposePageAdapter()
        {
            if (pageAdapter != null)
            {
                pageAdapter.OnClick -= AdapterClick;

                // The pager lets go of the adapter before the adapter is disposed.
                gadgetViewPager.Adapter = null;

                pageAdapter.DisposeEx();
                pageAdapter = null;
            }
        }

        public class OnPageScrollCallback : ViewPager2.OnPageChangeCallback
        {
            GadgetSectionView owner;

            public OnPageScrollCallback(GadgetSectionView owner)
            {
                this.owner = owner;
            }

            public void DisposeEx()
            {
                owner = null;
            }

            /// <summary>
            /// ViewPager2 reports the first visible page here, so during a forward swipe the
            /// indicator keeps the old index until the next page is fully in place.
            /// </summary>
            public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
                owner.gadgetPagerIndicator.PageIndex = position;
            }
        }
    }
}
