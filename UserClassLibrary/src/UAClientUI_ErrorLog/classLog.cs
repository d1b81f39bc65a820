/*
 * Appends text lines to Log\UA_DEVELOP_LOG.log under the application's base folder. The
 * constructor creates the folder and the file when missing, and deletes the file once it passes
 * 10000 KiB. PRINT reopens the file for each line. Every exception in both is swallowed, so
 * logging failures never reach the caller.
 */
using System;
using System.IO;

namespace UAClientUI_ErrorLog
{
    public class classLog
    {

        private string LOG_PATH = "UA_DEVELOP_LOG.log";
        private string stringError;

        public classLog()
        {
            try
            {
                stringError = "";

                String tmpString = System.AppDomain.CurrentDomain.BaseDirectory + "Log\\";
                if (!System.IO.Directory.Exists(tmpString))
                {
                    System.IO.Directory.CreateDirectory(tmpString);
                }

                LOG_PATH = tmpString + LOG_PATH;

                System.IO.FileInfo fi = new System.IO.FileInfo(LOG_PATH);
                if (!System.IO.File.Exists(LOG_PATH))
                {//pc client 文件不存在，重新创建
                    fi.Create().Close();
                }
                else
                {//文件存在，检测文件容量，超出清空重建
                    // Example: a 10,300,000-byte file is 10058 KiB and is deleted. The next PRINT
                    // creates it again, because an append-mode StreamWriter creates a missing
                    // file.
                    if ((fi.Length / 1024) > 10000)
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
                System.IO.StreamWriter monitor_sw = new System.IO.StreamWriter(LOG_PATH, true);
                if (flag == false)
                {
                    monitor_sw.WriteLine(strLog);
                }

                else
                {
                    // A true flag prefixes the line with the current local time in the current
                    // culture's format.
                    monitor_sw.WriteLine(DateTime.Now.ToString() + "   " + strLog);
                }

                monitor_sw.Close();
            }
            catch
            {
            }

        }
    }
}
