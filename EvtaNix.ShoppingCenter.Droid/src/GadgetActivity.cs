using Android.App;
using Android.Content.PM;
using EvtaNix.Http;
using EvtaNix.Libs.Droid;
using EvtaNix.ShoppingCenter.Droid.Features.PremiVinti.Fragments;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// The page of the user's gadget: hosts GadgetPageFragment and judges its reply.
    /// </summary>
    [Activity(Label = "GadgetActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GadgetActivity : ShoppingCenterPageBase, GenericListFragment.IResponse
    {
        public override void Initialize()
        {
            base.Initialize();

            SetContentView(Resource.Layout.activity_gadget_page);
            SetToolBar(GetString(Resource.String.txt_gadget), null, true);

            GadgetPageFragment fragment = GadgetPageFragment.NewInstance();
            fragment.DataResponse = this;
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragmentContainer, fragment).Commit();
        }

        /// <summary>
        /// True when the reply holds a gadget; a refused reply is told to the user, an empty one
        /// leaves the page empty.
        /// </summary>
        public bool LoadDataResponse<T>(WSResponseEntity<T> response) where T : IWSInfoEntity
        {
            if (!CheckResponse(response, true))
                return false;

            return response.Data != null && response.Data.Length > 0;
        }
    }
}
