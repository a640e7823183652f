// The app's resource ids (kept in the repo); the list screens add theirs in Resource.Lists.cs.
namespace EvtaNix.ShoppingCenter.Droid
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int scale_up = 0x7f010001;
        }

        public partial class Drawable
        {
            public const int ic_noimage = 0x7f080001;
        }

        public partial class Id
        {
            public const int txtActionBarTitle = 0x7f0a0001;
            public const int btnActionBarLeftButton = 0x7f0a0002;
            public const int loader = 0x7f0a0003;
            public const int txtNomeUser = 0x7f0a0004;
            public const int loginContainer = 0x7f0a0005;
            public const int edtPhone = 0x7f0a0006;
            public const int edtPassword = 0x7f0a0007;
            public const int btnLogin = 0x7f0a0008;
            public const int btnLuogo = 0x7f0a0009;
            public const int txtLuogo = 0x7f0a000a;
            public const int btnCatalogoPremi = 0x7f0a000b;
            public const int btnProgressi = 0x7f0a000c;
            public const int btnConsegnaPremi = 0x7f0a000d;
            public const int btnPrenotazioni = 0x7f0a000e;
            public const int gadgetContainer = 0x7f0a000f;
            public const int fragmentContainer = 0x7f0a0010;
            public const int img_gadget = 0x7f0a0011;
            public const int titolo_gadget = 0x7f0a0012;
            public const int sottotitolo_gadget = 0x7f0a0013;
            public const int gadgetViewPager = 0x7f0a0014;
            public const int gadgetPagerIndicator = 0x7f0a0015;
            public const int imgPage = 0x7f0a0016;
            public const int scrollView = 0x7f0a0017;
            public const int txtTitle = 0x7f0a0018;
            public const int imgPremio = 0x7f0a0019;
            public const int txtInfoVincita = 0x7f0a001a;
            public const int qrCodeContainer = 0x7f0a001b;
            public const int imgQRCode = 0x7f0a001c;
            public const int txtDescLayout = 0x7f0a001d;
            public const int txtDesc = 0x7f0a001e;
            public const int shader = 0x7f0a001f;
            public const int progress = 0x7f0a0020;
            public const int txtTermine = 0x7f0a0021;
            public const int btnHome = 0x7f0a0022;
            public const int txtThankyou = 0x7f0a0023;
            public const int btnPrivacy = 0x7f0a0024;
            public const int marketingContainer = 0x7f0a0025;
            public const int ckMarketing = 0x7f0a0026;
            public const int profilazioneContainer = 0x7f0a0027;
            public const int ckProfilazione = 0x7f0a0028;
            public const int btnSave = 0x7f0a0029;
            public const int txtMarketing = 0x7f0a002a;
            public const int txtProfilazione = 0x7f0a002b;
            public const int autocomplete_fragment = 0x7f0a002c;
            public const int webPrivacy = 0x7f0a002d;
            public const int btnAccetta = 0x7f0a002e;
        }

        public partial class Layout
        {
            public const int activity_home = 0x7f0b0001;
            public const int activity_login_riqualificazione = 0x7f0b0002;
            public const int activity_login_places = 0x7f0b0003;
            public const int activity_privacy_policy = 0x7f0b0004;
            public const int item_gadget = 0x7f0b0005;
            public const int item_image_page = 0x7f0b0006;
            public const int activity_gadget = 0x7f0b0007;
            public const int activity_gadget_page = 0x7f0b0008;
            public const int dialog_collection_thankyou = 0x7f0b0009;
        }

        public partial class String
        {
            public const int app_name = 0x7f0c0001;
            public const int ws_host = 0x7f0c0002;
            public const int app_identifier = 0x7f0c0003;
            public const int app_secret = 0x7f0c0004;
            public const int app_salt = 0x7f0c0005;
            public const int txt_ok = 0x7f0c0006;
            public const int msg_errore_generico = 0x7f0c0007;
            public const int msg_no_connessione = 0x7f0c0008;
            public const int msg_manutenzione = 0x7f0c0009;
            public const int txt_telefono = 0x7f0c000a;
            public const int txt_password = 0x7f0c000b;
            public const int txt_accedi = 0x7f0c000c;
            public const int txt_scegli_luogo = 0x7f0c000d;
            public const int txt_catalogo_premi = 0x7f0c000e;
            public const int txt_progressi = 0x7f0c000f;
            public const int txt_consegna_premi = 0x7f0c0010;
            public const int txt_prenotazioni = 0x7f0c0011;
            public const int txt_login_consensi = 0x7f0c0012;
            public const int msg_login_modifiche_effettute = 0x7f0c0013;
            public const int txt_salva = 0x7f0c0014;
            public const int txt_privacy = 0x7f0c0015;
            public const int txt_accetta = 0x7f0c0016;
            public const int txt_gadget = 0x7f0c0017;
            public const int txt_disponibilita_gadget = 0x7f0c0018;
            public const int txt_termine_ritiro = 0x7f0c0019;
            public const int txt_grazie_ritiro = 0x7f0c001a;
            public const int txt_torna_home = 0x7f0c001b;
        }
    }
}
