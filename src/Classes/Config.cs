using System;
using System.IO;

namespace DayZ_Config_Tweak_Tool.Classes
{
    /// <summary>
    /// Entries of DayZ.cfg, loaded on first use from GlobalVars.cfg_path.
    /// </summary>
    public static class Config
    {
        #region Fields

        public static String[] property;
        public static String[] propertyTL;
        public static String[] value;

        #endregion Fields

        #region Constructors

        static Config()
        {
            String[] lines = File.ReadAllLines(GlobalVars.cfg_path);
            GlobalVars.wascfgRO = new FileInfo(GlobalVars.cfg_path).IsReadOnly;

            // Room for the entries CheckButtons appends.
            property = new String[lines.Length + 11];
            propertyTL = new String[lines.Length + 11];
            value = new String[lines.Length + 11];

            foreach (String thisl in lines)
            {
                if (readEntry(thisl, GlobalVars.cfgLines, property, propertyTL, value))
                {
                    GlobalVars.cfgLines++;
                }
            }
        }

        #endregion Constructors

        #region Methods

        // Reads a top-level "name=value;" line into index i; the value may hold '=' and ';'.
        private static bool readEntry(String line, int i, String[] property, String[] propertyTL, String[] value)
        {
            int eq = line.IndexOf('=');
            int end = line.LastIndexOf(';');
            if ((eq <= 0) || (end < eq) || Char.IsWhiteSpace(line[0]))
            {
                return false;
            }
            property[i] = line.Substring(0, eq);
            propertyTL[i] = property[i].ToLower();
            value[i] = line.Substring(eq + 1, end - eq - 1);
            return true;
        }

        #endregion Methods

        /// <summary>
        /// Lines of the player's profile, loaded on first use from GlobalVars.prf_path. Lines that
        /// are not top-level entries (class headers, braces, class contents) are kept as they are.
        /// </summary>
        public static class Profile
        {
            #region Fields

            public static String[] property;
            public static String[] propertyTL;
            public static String[] value;
            public static String[] line;
            public static bool[] goodType;

            #endregion Fields

            #region Constructors

            static Profile()
            {
                String[] lines = File.ReadAllLines(GlobalVars.prf_path);
                GlobalVars.wasprfRO = new FileInfo(GlobalVars.prf_path).IsReadOnly;

                // Room for the entries CheckButtons appends.
                property = new String[lines.Length + 14];
                propertyTL = new String[lines.Length + 14];
                value = new String[lines.Length + 14];
                line = new String[lines.Length + 14];
                goodType = new bool[lines.Length + 14];

                foreach (String thisl in lines)
                {
                    line[GlobalVars.prfLines] = thisl;
                    goodType[GlobalVars.prfLines] = readEntry(thisl, GlobalVars.prfLines, property, propertyTL, value);
                    GlobalVars.prfLines++;
                }
            }

            #endregion Constructors
        }
    }
}
