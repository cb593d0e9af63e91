/*
 * Platform contract for reading, saving and clearing string settings by key.
 */
namespace CalraNex
{
    public interface IPlatformPreferences
    {
        string GetSettings(string setting);
        void SaveSettings(string setting, string valor);
        void Clear();
    }
}
