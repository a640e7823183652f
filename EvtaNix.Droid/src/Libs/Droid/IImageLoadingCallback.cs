namespace EvtaNix.Libs.Droid
{
    /// <summary>
    /// Told by TImageView when a load starts and how it ends.
    /// </summary>
    public interface IImageLoadingCallback
    {
        void OnImageLoadStarted();
        void OnImageLoadSuccess();
        void OnImageLoadError();
    }
}
