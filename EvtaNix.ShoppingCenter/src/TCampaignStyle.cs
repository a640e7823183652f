/*
 * Holds colour gradients for a campaign's buttons and receipt states, and looks up the pair for a
 * given receipt state. All gradients live in one struct exposed as a property, so each setter
 * copies it, replaces one array and writes the whole struct back. SetStateGradients must run
 * before GetStateColor is asked for any of the four listed states, because the lookup indexes into
 * the eight-slot array it builds.
 */
using System.Reactive.Concurrency;
using System.Threading.Channels;
using EvtaNix.Utils;

namespace EvtaNix.ShoppingCenter
{
    public class TCampaignStyle
    {
        /// <summary>
        /// This is a value type, so reading CollectionStyle yields a copy, and assigning a member
        /// through the property would not change the stored style.
        /// </summary>
        public struct TCollectionStyle
        {
            public RGBColor[] BtnScanGradient { get; set; }
            public RGBColor[] BtnCatalogoGradient { get; set; }
            public RGBColor[] StatoVerificatoGradient { get; set; }
        }

        public TCollectionStyle CollectionStyle { get; set; }

        public void SetBtnScan(RGBColor gradient1, RGBColor gradient2)
        {
            var btnScanGradient = new RGBColor[2];
            btnScanGradient[0] = gradient1;
            btnScanGradient[1] = gradient2;
            // Copy, modify, store: changing tmpStyle has no effect until it is assigned back two
            // lines below.
            TCollectionStyle tmpStyle = this.CollectionStyle;
            tmpStyle.BtnScanGradient = btnScanGradient;
            this.CollectionStyle = tmpStyle;
        }

        /// <summary>
        /// Stores the caller's array reference as is, with no length check, so later changes to
        /// that array show through the style.
        /// </summary>
        public void SetBtnScan(RGBColor[] gradient)
        {
            TCollectionStyle tmpStyle = this.CollectionStyle;
            tmpStyle.BtnScanGradient = gradient;
            this.CollectionStyle = tmpStyle;
        }

        public void SetBtnCatalogo(RGBColor gradient1, RGBColor gradient2)
        {
            var btnCatalogoGradient = new RGBColor[2];
            btnCatalogoGradient[0] = gradient1;
            btnCatalogoGradient[1] = gradient2;
            TCollectionStyle tmpStyle = this.CollectionStyle;
            tmpStyle.BtnCatalogoGradient = btnCatalogoGradient;
            this.CollectionStyle = tmpStyle;
        }

        public void SetStateGradients
        (
            RGBColor verificato1, RGBColor verificato2,
            RGBColor inAttesa1, RGBColor inAttesa2,
            RGBColor nonLeggibile1, RGBColor nonLeggibile2,
            RGBColor errore1, RGBColor errore2
        )
        {
            // Each state takes two consecutive slots, in the order verificato, in attesa, non
            // leggibile, errore. GetStateColor reads them back at these same offsets.
            var statoVerificatoGradient = new RGBColor[8];
            statoVerificatoGradient[0] = verificato1;
            statoVerificatoGradient[1] = verificato2;
            statoVerificatoGradient[2] = inAttesa1;
            statoVerificatoGradient[3] = inAttesa2;
            statoVerificatoGradient[4] = nonLeggibile1;
            statoVerificatoGradient[5] = nonLeggibile2;
            statoVerificatoGradient[6] = errore1;
            statoVerificatoGradient[7] = errore2;
            TCollectionStyle tmpStyle = this.CollectionStyle;
            tmpStyle.StatoVerificatoGradient = statoVerificatoGradient;
            this.CollectionStyle = tmpStyle;
        }

        /// <summary>
        /// Returns a new two-element array that callers may change freely; for example, InAttesa
        /// reads slots 2 and 3. A state not listed in the switch leaves both elements at their
        /// default value. A listed state throws NullReferenceException if no state gradients were
        /// set.
        /// </summary>
        public RGBColor[] GetStateColor(TReceipt.StateEnum state)
        {
            var gradient = new RGBColor[2];

            switch (state)
            {
                case TReceipt.StateEnum.Elaborato:
                    gradient[0] = CollectionStyle.StatoVerificatoGradient[0];
                    gradient[1] = CollectionStyle.StatoVerificatoGradient[1];
                    break;
                case TReceipt.StateEnum.InAttesa:
                    gradient[0] = CollectionStyle.StatoVerificatoGradient[2];
                    gradient[1] = CollectionStyle.StatoVerificatoGradient[3];
                    break;
                case TReceipt.StateEnum.NonLeggibile:
                    gradient[0] = CollectionStyle.StatoVerificatoGradient[4];
                    gradient[1] = CollectionStyle.StatoVerificatoGradient[5];
                    break;
                // Elaborato uses the verificato pair and Annullato uses the errore pair in slots 6
                // and 7.
                case TReceipt.StateEnum.Annullato:
                    gradient[0] = CollectionStyle.StatoVerificatoGradient[6];
                    gradient[1] = CollectionStyle.StatoVerificatoGradient[7];
                    break;
            }

            return gradient;
        }
    }
}
