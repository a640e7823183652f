/*
 * Contract for typed key-value preference storage. ApplicationManager keeps the auth token under
 * the "token" key.
 */
namespace EvtaNix.Libs
{
    public interface IPreferencesCallback
    {
        string GetPrefString(string key, string defValue = "");
        void SetPrefString(string key, string value);
        /// <summary>
        /// Unlike the string and bool getters, this getter takes no default value.
        /// </summary>
        int GetPrefInt(string key);
        void SetPrefInt(string key, int value);
        int[] GetPrefIntArray(string key);
        void SetPrefIntArray(string key, int[] values);
        bool GetPrefBool(string key, bool defValue = false);
        void SetPrefBool(string key, bool value);
    }
}
