using Android.Views;

namespace EvtaNix.Libs.Droid
{
    /// <summary>
    /// Scroll callbacks of ListenScrollChangesHelper, on every API level.
    /// </summary>
    public interface IOnScrollChangeListenerCompat
    {
        void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY);
        void OnScrollStop(View v);
    }
}
