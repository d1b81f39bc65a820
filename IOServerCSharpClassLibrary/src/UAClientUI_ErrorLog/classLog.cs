/*
 * Appends text lines to Log\UA_DEVELOP_LOG.log under the application base folder, preparing the
 * folder and file when an instance is built and opening the file anew for every write; failures
 * are swallowed at each step.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace UAClientUI_ErrorLog
{
    public class classLog
    {
        private string stringError;
        private string LOG_PATH = "UA_DEVELOP_LOG.log";

        public classLog()
        {
            try
            {
                stringError = "";
                string path = AppDomain.CurrentDomain.BaseDirectory + "Log\\" ;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // If anything throws before this point, LOG_PATH stays the bare file name, which a
                // StreamWriter resolves against the current directory.
                LOG_PATH = path + LOG_PATH;
                FileInfo fi = new FileInfo(LOG_PATH);
                if (!File.Exists(LOG_PATH))
                {
                    fi.Create().Close();
                }
                else
                {
                    // Integer kilobytes: a file over 10000 KB is deleted, and the next PRINT
                    // recreates it through append mode.
                    long fileSizeKB = fi.Length / 1024;
                    if (fileSizeKB > 10000)//10M
                    {
                        fi.Delete();
                    }
                }
            }
            catch
            {
            }
        }

        public void PRINT(bool flag, string strLog)
        {
            try
            {
                StreamWriter fs = new StreamWriter(LOG_PATH, true);
                // flag true prefixes the current local time in the culture's format and three
                // spaces.
                if (flag)
                {
                    fs.WriteLine(DateTime.Now.ToString() + "   " + strLog);
                }
                else
                {
                    fs.WriteLine(strLog);
                }

                fs.Close();
            }
            catch
            {
            }
        }

    }
}
