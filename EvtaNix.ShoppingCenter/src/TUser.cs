/*
 * Holds the app's user both as a SQLite row and as one cached instance for the whole process. The
 * first read of SharedInstance loads the stored row or, when there is none, makes an unsaved guest
 * whose IsLogged is false. Login fills a new instance from the service profile through SetInfo and
 * saves it through DBManager, which removes any other user row. It then replaces the cached
 * instance.
 */
using System;
using EvtaNix.ShoppingCenter.Http.Models;
using SQLite;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// The user of the app, kept as the one row of its table in the local database.
    /// </summary>
    [Table("TUser")]
    public class TUser
    {
        private static TUser _instance;

        /// <summary>
        /// The stored user, read from the database on first use; a guest when none is stored.
        /// </summary>
        [Ignore]
        public static TUser SharedInstance
        {
            // The guest is cached but never written, so it is replaced only through the setter.
            // TMallManager.Init uses the setter with null to force a fresh database read.
            get { return _instance ??= DBManager.SharedInstance.GetStoredUser() ?? new TUser(); }
            internal set { _instance = value; }
        }

        /// <summary>
        /// These are static, so the app holds one position shared by all users.
        /// </summary>
        public static double Latitude { get; set; }
        public static double Longitude { get; set; }

        [PrimaryKey]
        public int UserId { get; set; }
        public bool IsLogged { get; set; }
        public string CodUtente { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string DataNascita { get; set; }
        public string Sesso { get; set; }
        public string Cap { get; set; }
        public string Localita { get; set; }
        public bool Marketing { get; set; }
        public bool ComunicazioneTerzi { get; set; }
        public bool ConsensoProfilazione { get; set; }
        public bool IsConsensoMarketingDaRinnovare { get; set; }
        public bool IsConsensoProfilazioneDaRinnovare { get; set; }

        /// <summary>
        /// The first of the user's names.
        /// </summary>
        [Ignore]
        public string NomeCorto => (Name ?? "").Trim().Split(' ')[0];

        public void SaveToDB()
        {
            DBManager.SharedInstance.SaveUser(this);
        }

        /// <summary>
        /// Copies every profile field from the service reply. Password and IsLogged keep their
        /// values, so a profile update keeps the login state.
        /// </summary>
        internal void SetInfo(InfoUser info)
        {
            UserId = info.id;
            CodUtente = info.codUtente;
            Name = info.nome;
            Surname = info.cognome;
            Phone = info.cellulare;
            Email = info.email;
            DataNascita = info.dataDiNascita;
            Sesso = info.sesso;
            Cap = info.cap;
            Localita = info.localita;
            Marketing = info.consensoMarketing;
            ComunicazioneTerzi = info.consensoComunicazioniTerzi;
            ConsensoProfilazione = info.consensoProfilazione;
            IsConsensoMarketingDaRinnovare = info.isConsensoMarketingDaRinnovare;
            IsConsensoProfilazioneDaRinnovare = info.isConsensoProfilazioneDaRinnovare;
        }
    }
}
