/*
 * Base fragment whose view is inflated from LayoutResId and then handed to CreateLayout. On each
 * resume it calls SetEvents and on each pause UnsetEvents, so the two stay paired. On the first
 * resume it also starts InitAsync without awaiting it. OnDestroy calls DisposeEx.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using EvtaNix.Libs.Extensions;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Fragment base: the view comes from LayoutResId and CreateLayout; SetEvents/UnsetEvents on
    /// resume/pause, InitAsync on the first resume, DisposeEx on destroy.
    /// </summary>
    public class FragmentBase : Fragment
    {
        /// <summary>
        /// Belongs to this fragment instance, so recreating the view does not run InitAsync again.
        /// </summary>
        private bool initialized;

        protected virtual int LayoutResId { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(LayoutResId, container, false);
            CreateLayout(view);
            return view;
        }

        public virtual void CreateLayout(View view)
        {
        }

        public virtual Task InitAsync()
        {
            return Task.CompletedTask;
        }

        public override void OnResume()
        {
            base.OnResume();
            SetEvents();
            if (!initialized)
            {
                initialized = true;
                // Not awaited; if it fails, RunAndContinue sends the exception to the crash
                // report.
                InitAsync().RunAndContinue();
            }
        }

        public override void OnPause()
        {
            // Runs before base.OnPause, undoing what SetEvents added at resume.
            UnsetEvents();
            base.OnPause();
        }

        public override void OnDestroy()
        {
            DisposeEx();
            base.OnDestroy();
        }

        public virtual void SetEvents()
        {
        }

        public virtual void UnsetEvents()
        {
        }

        public virtual void DisposeEx()
        {
        }
    }
}
