/*
 * Holds the rows of a loyalty-level progress display. Each row pairs a name label and a points
 * label with an Updater that shows the row's image. AddLivello builds a row, fills its labels, and
 * appends it to a private list in call order. Setting a row's state to Anteriore, Attuale or
 * Posteriore notifies its Updater and recolours both labels.
 */
using System;
using System.Collections.Generic;
using EvtaNix.Libs.Models;
using EvtaNix.UI;
using EvtaNix.Utils;
using EvtaNix.Libs;
using EvtaNix.Libs.Models.UI;

namespace EvtaNix.ShoppingCenter.Models
{
    public class LoyaltyProgressiLivelliViewModel : IViewModel
    {

        public enum ImgStato
        {
            Anteriore,
            Attuale,
            Posteriore
        }

        /// <summary>
        /// Implemented by the page side to change a level's image when its state changes. LevelView
        /// calls it before recolouring its own labels.
        /// </summary>
        public interface Updater
        {
            void SetImageState(ImgStato stato);
        }

        /// <summary>
        /// Keeps a level's name and points together with the two labels showing them, so state
        /// changes can restyle them as one unit.
        /// </summary>
        private class LevelView
        {
            public string Nome { get; private set; }
            public int Punti { get; private set; }

            private ILabel txt_nome;
            private ILabel txt_punti;
            private IPage owner;
            private Updater updater;

            public LevelView(Updater updater, IPage owner, ILabel txt_nome, ILabel txt_punti)
            {
                this.updater = updater;
                this.owner = owner;
                this.txt_nome = txt_nome;
                this.txt_punti = txt_punti;
            }
            /// <summary>
            /// Drops all references so the labels, page and updater are no longer held by this row.
            /// </summary>
            public void DisposeEx()
            {
                this.updater = null;
                this.owner = null;
                this.txt_nome = null;
                this.txt_punti = null;
            }
            public void Bind(string nome, int punti)
            {
                this.Nome = nome;
                this.Punti = punti;
                this.txt_nome.Text = nome;
                // "N0" formats with the current culture's group separator and no decimals. The
                // Replace then forces dots, so under a comma-grouping culture 1234567 becomes
                // "1,234,567" and then "1.234.567".
                this.txt_punti.Text = punti.ToString("N0").Replace(',', '.');
            }
            public void SetImageState(ImgStato stato)
            {
                this.updater.SetImageState(stato);
                // Attuale uses a fixed hex colour. Anteriore and Posteriore share the theme colour
                // "tc1_a", so only the current level stands out.
                switch (stato)
                {
                    case ImgStato.Anteriore:
                        this.txt_nome.TextColor = ThemeManager.SharedInstance.GetColor("tc1_a");
                        this.txt_punti.TextColor = ThemeManager.SharedInstance.GetColor("tc1_a");
                        break;
                    case ImgStato.Attuale:
                        this.txt_nome.TextColor = RGBColor.FromHex("FFFFFFFF");
                        this.txt_punti.TextColor = RGBColor.FromHex("FFFFFFFF");
                        break;
                    case ImgStato.Posteriore:
                        this.txt_nome.TextColor = ThemeManager.SharedInstance.GetColor("tc1_a");
                        this.txt_punti.TextColor = ThemeManager.SharedInstance.GetColor("tc1_a");
                        break;
                }
            }
        }

        /// <summary>
        /// Filled by AddLivello in the order levels are added.
        /// </summary>
        private List<LevelView> livelliList = new List<LevelView>();

        public LoyaltyProgressiLivelliViewModel()
        {
        }

        public void DisposeEx()
        {
        }

        public void SetEvents()
        {
        }

        public void UnsetEvents()
        {
        }

        public void AddLivello(Updater updater, IPage owner, ILabel txt_nome, ILabel txt_punti, string nome, int punti)
        {
            LevelView level = new LevelView(updater, owner, txt_nome, txt_punti);
            level.Bind(nome, punti);
            livelliList.Add(level);
        }
    }
}
