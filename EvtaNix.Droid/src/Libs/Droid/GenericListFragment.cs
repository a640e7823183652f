using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvtaNix.Http;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.Extensions;
using EvtaNix.UI;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace EvtaNix.Libs.Droid
{
    /// <summary>
    /// List page shared by the tab fragments: the rows come from LoadItemsAsync, the replies are
    /// judged through the hosting activity's IResponse, Search narrows the loaded
    /// rows and Refresh loads them again. An empty reply shows an empty list.
    /// </summary>
    public abstract class GenericListFragment : Fragment, IOnScrollChangeListenerCompat
    {
        public interface IResponse
        {
            /// <summary>
            /// True when the reply can be shown; otherwise the page tells the user why.
            /// </summary>
            bool LoadDataResponse<T>(WSResponseEntity<T> response) where T : IWSInfoEntity;
        }

        protected ListView listView;
        protected ListAdapter adapter;

        private List<ITableItem> loadedItems = new List<ITableItem>();
        private string searchText;
        private int loadCount;
        private bool scrolling;
        private ListenScrollChangesHelper scrollHelper;

        public event EventHandler OnScrollStart;
        public event EventHandler OnScrollStop;

        /// <summary>
        /// The rows of the page, or null when the reply was refused.
        /// </summary>
        protected abstract Task<List<ITableItem>> LoadItemsAsync();

        /// <summary>
        /// Returns the row view for the item, reusing convertView when its holder fits.
        /// </summary>
        protected abstract View GetItemView(ITableItem item, View convertView, ViewGroup parent);

        /// <summary>
        /// The holder kept in the row view's Tag; a view without one is inflated from the layout.
        /// </summary>
        protected THolder GetHolder<THolder>(ref View view, int layoutResId, ViewGroup parent, Func<View, THolder> create)
            where THolder : Java.Lang.Object
        {
            if (view?.Tag is THolder holder)
                return holder;
            view = LayoutInflater.From(Context).Inflate(layoutResId, parent, false);
            holder = create(view);
            view.Tag = holder;
            return holder;
        }

        /// <summary>
        /// Text that Search looks into; null keeps the row whatever is searched.
        /// </summary>
        protected virtual string GetSearchText(ITableItem item)
        {
            return null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            listView = new ListView(Context);
            adapter = new ListAdapter(this);
            listView.Adapter = adapter;

            scrollHelper = new ListenScrollChangesHelper();
            scrollHelper.AddViewToListen(listView, this);

            return listView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            LoadDataAsync().RunAndContinue();
        }

        public override void OnDestroyView()
        {
            DisposeEx();
            base.OnDestroyView();
        }

        public virtual void DisposeEx()
        {
            scrollHelper?.Clear();
            scrollHelper?.DisposeEx();
            scrollHelper = null;

            adapter?.DisposeEx();
            adapter = null;
            listView = null;
        }

        public void Refresh()
        {
            LoadDataAsync().RunAndContinue();
        }

        public void Search(string textToSearch)
        {
            searchText = textToSearch;
            ShowItems();
        }

        /// <summary>
        /// Loads the rows again; a load started later wins over one still running. Before the view
        /// exists there is nothing to fill, and OnViewCreated loads then.
        /// </summary>
        public async Task LoadDataAsync()
        {
            if (listView == null)
                return;

            int current = ++loadCount;
            List<ITableItem> items = await LoadItemsAsync();
            if (current != loadCount || listView == null)
                return;

            loadedItems = items ?? new List<ITableItem>();
            ShowItems();
        }

        /// <summary>
        /// The data of the request's reply; null when it threw or LoadDataResponse refused it.
        /// </summary>
        protected async Task<T[]> RequestDataAsync<T>(Func<Task<WSResponseEntity<T>>> request) where T : IWSInfoEntity
        {
            WSResponseEntity<T> response = null;
            try
            {
                response = await request();
            }
            catch (Exception ex)
            {
                ApplicationManager.SendCrashReport(ex);
            }

            return LoadDataResponse(response) ? response.Data : null;
        }

        protected bool LoadDataResponse<T>(WSResponseEntity<T> response) where T : IWSInfoEntity
        {
            IResponse target = Activity as IResponse;
            if (target != null)
                return target.LoadDataResponse(response);

            return response != null && response.Success && response.Data != null;
        }

        private void ShowItems()
        {
            if (adapter == null)
                return;

            List<ITableItem> shown = new List<ITableItem>();
            foreach (ITableItem item in loadedItems)
            {
                string text = GetSearchText(item);
                if (string.IsNullOrEmpty(searchText) || text == null || text.Contains(searchText, StringComparison.OrdinalIgnoreCase))
                    shown.Add(item);
            }

            adapter.SetItems(shown);
        }

        public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            if (!scrolling)
            {
                scrolling = true;
                OnScrollStart?.Invoke(this, EventArgs.Empty);
            }
        }

        void IOnScrollChangeListenerCompat.OnScrollStop(View v)
        {
            if (scrolling)
            {
                scrolling = false;
                OnScrollStop?.Invoke(this, EventArgs.Empty);
            }
        }

        public class ListAdapter : AdapterBase
        {
            private GenericListFragment owner;

            public ListAdapter(GenericListFragment owner) : base(owner.Context, 0, new List<ITableItem>())
            {
                this.owner = owner;
            }

            public void SetItems(List<ITableItem> items)
            {
                ItemList = items;
                ReloadData();
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ITableItem item = ItemList[position];
                View view = owner.GetItemView(item, convertView, parent);
                AddView(view);
                return view;
            }

            public override void DisposeEx()
            {
                owner = null;

                base.DisposeEx();
            }
        }
    }
}
