/*
 * Appends one line per call to the file at path, starting with the local time and "  -  ". It
 * opens and closes the file on every call and ignores any exception.
 */
using System;
using System.Linq;
using System.IO;

namespace IC_Configurator
{
    public class clLog	
    {
        string path;

        public clLog(string ipath)
        {
            path = ipath;
        }

        public void write_log_file(string line)
        {
            try
            {
                StreamWriter sw;
                using (FileStream fsOut = new FileStream(path, FileMode.Append, FileAccess.Write))
                {
                    sw = new StreamWriter(fsOut);
                    sw.WriteLine(System.DateTime.Now.ToString()+"  -  " + line);
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
