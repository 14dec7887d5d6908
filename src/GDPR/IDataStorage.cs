/*
 * Key-value contract for booleans and strings; HasKey lets callers check whether a key exists
 * before reading it.
 */
namespace GDPR
{
    /// <summary>
    /// Data storage interface
    /// </summary>
    public interface IDataStorage
    {
        bool HasKey(string key);
        
        void SetBool(string key, bool value);
        
        void SetString(string key, string value);
        
        bool GetBool(string key);
        
        string GetString(string key);
    }
}
