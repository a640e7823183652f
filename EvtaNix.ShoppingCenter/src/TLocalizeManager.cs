/*
 * Provides a lazily created shared instance and a static lookup that fetches a localized string by
 * key and language from the database manager. The constants pair two message keys with their
 * Italian texts.
 */
using System;
using System.Reactive.Concurrency;
using EvtaNix.Utils;



namespace EvtaNix.ShoppingCenter
{
    public class TLocalizeManager
    {
        public const string KEY_msg_partecipazione_in_attesa = "msg_partecipazione_in_attesa";
        public const string KEY_msg_partecipazione_terminata = "msg_partecipazione_terminata";
        public const string Msg_partecipazione_in_attesa     = "Il concorso inizierà il giorno";
        public const string Msg_partecipazione_terminata     = "Il concorso è finito il giorno";

        static TLocalizeManager _instance;

        public static TLocalizeManager SharedInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TLocalizeManager();
                }
                return _instance;
            }
        }

        public void Init()
        {
           
        }

        /// <summary>
        /// The language defaults to Italian. A key with no stored row yields an empty string rather
        /// than null.
        /// </summary>
        public static String GetLocalizedText(String key, String language = "it")
        {
            TbLocalize tbLocalized = DBManager.SharedInstance.GetLocalizedText(key, language);

            if (tbLocalized == null)
            {
                return "";
            }

            return tbLocalized.Text;
        }
    }

}
