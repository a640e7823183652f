/*
 * Contract for encrypting and decrypting a string with a supplied password.
 */
namespace EvtaNix.Libs
{
    public interface ICrypto
    {
        string Decrypt(string encriptedPsw, string CryptoPassword);        
        string Encrypt(string psw, string CryptoPassword);
    }
}
