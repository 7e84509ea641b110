/*
 * Reads and writes keys of a single INI file, whose path is fixed at construction, through the
 * Win32 private-profile functions.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace IC_Configurator
{
    class clINI
    {
        const int SIZE = 1024;
        private string path = null;

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateString(
        string section,
        string key,
        string def,
        StringBuilder buffer,
        int size,
        string path);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern int WritePrivateString(
        string section,
        string key,
        string str,
        string path);

        public clINI(string aPath) 
        {
            path = aPath;
        }
        public string GetPrivateString(string aSection, string aKey)
        {
            StringBuilder buffer = new StringBuilder(SIZE);
            // A missing key gives an empty string because the default passed is null. A longer
            // value is cut to fit the SIZE buffer, terminator included, which is at most 1023
            // characters.
            GetPrivateString(aSection, aKey, null, buffer, SIZE, path);
            return buffer.ToString();
        }
        public void WritePrivateString(string aSection, string aKey, string aValue) 
        {
            WritePrivateString(aSection, aKey, aValue, path);
        }
    }
}
