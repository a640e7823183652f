/*
 * Row holders for the list fragments and a label adapter. PremioVintoHolder implements the updater
 * interfaces of three prize-detail view models, so whichever one a page creates writes into the
 * same views. RigaHolder binds a title, value and detail row. TextViewLabel lets shared view
 * models drive a TextView as an ILabel. The holders look up their views once in the constructor;
 * DisposeEx releases the view model and the prize image, and ReleaseBitmaps and ReloadBitmaps
 * clear and restore that image.
 */
using System;
using Android.Views;
using Android.Widget;
using EvtaNix.Libs.Droid;
using EvtaNix.Libs.Extensions;
using EvtaNix.Libs.Models;
using EvtaNix.Libs.Models.UI;
using EvtaNix.ShoppingCenter.Features.PremiVinti.Models;
using EvtaNix.ShoppingCenter.Features.Prenotazione.Models;
using EvtaNix.ShoppingCenter.Managers;
using EvtaNix.ShoppingCenter.Models;
using EvtaNix.Utils;

namespace EvtaNix.ShoppingCenter.Droid.Fragments
{
    /// <summary>
    /// Row of a won prize; it serves the three detail view models, which set the same fields.
    /// </summary>
    public class PremioVintoHolder : Java.Lang.Object, AdapterBase.IViewHolder,
        LoyaltyDettaglioPremioVintoViewModel.ILoyaltyDettaglioPremioVintoViewModel,
        PrenotazioneDettaglioPremioVintoViewModel.IPrenotazioneDettaglioPremioVintoViewModel,
        PremiVintiDettagliViewModel.IUpdater
    {
        private TextView txtSezione, txtNomePremio, txtDescrizione, txtIstruzioni, txtCodiceRitiro, txtTermineRitiro, txtDataAssegnato, txtDataRitiro;
        private TImageView imgFotoPremio;
        private ImageView imgQRRitiro;

        /// <summary>
        /// The page sets this after construction, because the view model itself takes this holder
        /// in its constructor.
        /// </summary>
        public IViewModel ViewModel { get; set; }

        public PremioVintoHolder(View view)
        {
            txtSezione = view.FindViewById<TextView>(Resource.Id.txtSezione);
            txtNomePremio = view.FindViewById<TextView>(Resource.Id.txtNomePremio);
            txtDescrizione = view.FindViewById<TextView>(Resource.Id.txtDescrizione);
            txtIstruzioni = view.FindViewById<TextView>(Resource.Id.txtIstruzioni);
            txtCodiceRitiro = view.FindViewById<TextView>(Resource.Id.txtCodiceRitiro);
            txtTermineRitiro = view.FindViewById<TextView>(Resource.Id.txtTermineRitiro);
            txtDataAssegnato = view.FindViewById<TextView>(Resource.Id.txtDataAssegnato);
            txtDataRitiro = view.FindViewById<TextView>(Resource.Id.txtDataRitiro);
            imgFotoPremio = view.FindViewById<TImageView>(Resource.Id.imgFotoPremio);
            imgQRRitiro = view.FindViewById<ImageView>(Resource.Id.imgQRRitiro);
        }

        /// <summary>
        /// Gone rather than Invisible, so a hidden field frees its space; RigaHolder and
        /// PremioHolder reuse this helper too.
        /// </summary>
        internal static ViewStates Visibility(bool visibility) => visibility ? ViewStates.Visible : ViewStates.Gone;

        public void SetNomeSezione(bool visibility, string nomeSezione)
        {
            txtSezione.Visibility = Visibility(visibility);
            txtSezione.Text = nomeSezione;
        }

        /// <summary>
        /// The campaign name shares the section TextView, so either call overwrites the other.
        /// </summary>
        public void SetNomeCampagna(bool visibility, string nomeSezione) => SetNomeSezione(visibility, nomeSezione);

        public void SetNomePremio(string nomePremio) => txtNomePremio.Text = nomePremio;

        public void SetDescrizione(string descrizione) => txtDescrizione.Text = descrizione;

        public void SetIstruzioni(bool visibility, string istruzioni)
        {
            txtIstruzioni.Visibility = Visibility(visibility);
            txtIstruzioni.Text = istruzioni;
        }

        public void SetImage(string imgUrl)
        {
            // An empty URL clears the image, so a reused row never keeps the previous prize's
            // picture.
            if (string.IsNullOrEmpty(imgUrl))
                imgFotoPremio.Clear();
            else
                imgFotoPremio.LoadImageFromUrlAsync(imgUrl).RunAndContinue();
        }

        public void SetCodiceRitiro(string codice) => txtCodiceRitiro.Text = codice;

        public void SetTermineRitiro(bool visibility, string data)
        {
            txtTermineRitiro.Visibility = Visibility(visibility);
            // The prefix is written even when the field is hidden.
            txtTermineRitiro.Text = "Termine ritiro: " + data;
        }

        /// <summary>
        /// The label is concatenated directly, so it must carry its own separator.
        /// </summary>
        public void SetDataAssegnato(string label, string data) => txtDataAssegnato.Text = label + data;

        public void SetDataRitiro(bool visibility, string label, string data)
        {
            txtDataRitiro.Visibility = Visibility(visibility);
            txtDataRitiro.Text = label + data;
        }

        /// <summary>
        /// The pixels are BGRA of a square code, so the side is the root of a quarter of the bytes.
        /// </summary>
        public void SetQRCodeImage(bool visibility, byte[] pixels)
        {
            if (visibility && pixels != null)
            {
                // For example, 4096 bytes make 1024 pixels and a side of 32; integer division
                // drops any bytes short of a whole pixel.
                int side = (int)Math.Sqrt(pixels.Length / 4);
                imgQRRitiro.SetImageBitmap(DroidUtils.GetBitmapFromBytes(pixels, side, side));
            }
            else
                imgQRRitiro.SetImageBitmap(null);
            // The image shows only when it is visible and has pixels; otherwise the bitmap is
            // cleared as well.
            imgQRRitiro.Visibility = Visibility(visibility && pixels != null);
        }

        public void DisposeEx()
        {
            // The view model is disposed before the image view; the text views are left to the
            // row.
            ViewModel?.DisposeEx();
            ViewModel = null;
            imgFotoPremio?.DisposeEx();
            imgFotoPremio = null;
        }

        public void ReleaseBitmaps() => imgFotoPremio?.Clear();

        public void ReloadBitmaps() => imgFotoPremio?.ReloadBitmap();
    }

    /// <summary>
    /// Row with a title, a value and a detail line.
    /// </summary>
    public class RigaHolder : Java.Lang.Object, AdapterBase.IViewHolder
    {
        public TextView Titolo { get; private set; }
        public TextView Valore { get; private set; }
        public TextView Dettaglio { get; private set; }

        public RigaHolder(View view)
        {
            Titolo = view.FindViewById<TextView>(Resource.Id.txtRigaTitolo);
            Valore = view.FindViewById<TextView>(Resource.Id.txtRigaValore);
            Dettaglio = view.FindViewById<TextView>(Resource.Id.txtRigaDettaglio);
        }

        public void Bind(string titolo, string valore, string dettaglio)
        {
            Titolo.Text = titolo;
            Valore.Text = valore;
            Dettaglio.Text = dettaglio;
            // The detail line hides when it is null or empty, as for the draw-participation row,
            // which passes null.
            Dettaglio.Visibility = PremioVintoHolder.Visibility(!string.IsNullOrEmpty(dettaglio));
        }

        public void DisposeEx()
        {
        }

        public void ReleaseBitmaps()
        {
        }

        public void ReloadBitmaps()
        {
        }
    }

    /// <summary>
    /// A TextView seen by the shared view models as an ILabel.
    /// </summary>
    public class TextViewLabel : ILabel
    {
        private TextView textView;
        /// <summary>
        /// The colour getters return the last value set here, not a value read back from the
        /// TextView.
        /// </summary>
        private RGBColor textColor;
        private RGBColor backgroundColor;

        public TextViewLabel(TextView textView)
        {
            this.textView = textView;
        }

        public string Text
        {
            get => textView.Text;
            set => textView.Text = value;
        }

        public RGBColor TextColor
        {
            get => textColor;
            set
            {
                textColor = value;
                textView.SetTextColor(value.ToColor());
            }
        }

        public ControlVisibility Visibility
        {
            // Visible and Invisible map one to one; any other state reads as Gone.
            get => textView.Visibility == ViewStates.Visible ? ControlVisibility.Visible : (textView.Visibility == ViewStates.Invisible ? ControlVisibility.Invisible : ControlVisibility.Gone);
            set => textView.Visibility = value == ControlVisibility.Visible ? ViewStates.Visible : (value == ControlVisibility.Invisible ? ViewStates.Invisible : ViewStates.Gone);
        }

        public RGBColor BackgroundColor
        {
            get => backgroundColor;
            set
            {
                backgroundColor = value;
                textView.SetBackgroundColor(value.ToColor());
            }
        }

        public string Name { get; set; }

        public void Dispose()
        {
            // After Dispose the TextView reference is gone, so later use of Text or the colours
            // dereferences null.
            textView = null;
        }
    }
}
