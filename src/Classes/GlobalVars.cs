using System;
using System.IO;

namespace DayZ_Config_Tweak_Tool.Classes
{
    /// <summary>
    /// Paths and state shared by the application. Reads no file, so the crash handler can use it
    /// even when loading the configuration failed.
    /// </summary>
    public static class GlobalVars
    {
        #region Fields

        public static String APPNAME = "DayZ Config Tweak Tool";

        public static String cfg_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "DayZ", "DayZ.cfg");
        public static String prf_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "DayZ", Environment.UserName + ".DayZProfile");
        public static String cfg_backup_path = cfg_path + ".backup";
        public static String prf_backup_path = prf_path + ".backup";

        public static String dl_path = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        public static String err_path = Path.Combine(dl_path, "DCTT_Log.txt");
        public static String DLPath;

        public static int cfgLines;
        public static int prfLines;
        public static bool isInitDone;
        public static bool ShouldPNWarn;
        public static bool fromUpdate;
        public static bool wascfgRO;
        public static bool wasprfRO;

        #endregion Fields
    }
}
