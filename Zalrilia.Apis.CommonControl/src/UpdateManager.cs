/*
 * Holds one shared UpdateInfo and launches an external updater. Load replaces the shared instance,
 * and Save writes it back, so Save needs Load first. Update starts Update.exe from the startup
 * folder, passing it the quoted path of this executable, an Auto flag and Param=AutoRun. For the
 * download modes it then ends this process. If the updater is not present, Update does nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
    public static class UpdateManager
    {
        private const string UpdateProcessName = "Update.exe";
        private static UpdateInfo updateInfo;

        public static UpdateInfo UpdateInfo
        {
            get { return updateInfo; }
        }

        public static void Load(string fileName)
        {
            updateInfo = new UpdateInfo();
            updateInfo.Load(fileName);
        }

        public static void Save()
        {
            updateInfo.Save();
        }

        public static void Update(UpdateMode mode)
        {
            string updateFileName = Path.Combine(Application.StartupPath, UpdateProcessName);
            if (File.Exists(updateFileName))
            {
                // The quotes keep a path with spaces as one argument.
                string param = String.Format("\"{0}\" ", Application.ExecutablePath);
                bool needExit = false;
                switch (mode)
                {
                    case UpdateMode.Download:
                        // Boolean concatenation gives "Auto=False" here and "Auto=True" below.
                        param += " Auto=" + false;
                        needExit = true;
                        break;
                    case UpdateMode.DownloadAndInstall:
                        param += " Auto=" + true;
                        needExit = true;
                        break;
                }

                param += " Param=AutoRun ";
                System.Diagnostics.Process.Start(updateFileName, param);
                // Exits right after starting the updater, without waiting for it.
                if (needExit) Environment.Exit(0);
            }
        }
    }
}
