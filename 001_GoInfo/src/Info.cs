/*
 * Holds process-wide static settings: a shared data folder, a language value, and fixed version,
 * service, process and executable names plus a listening port.
 */
using System;
using System.IO;
using System.Management;

namespace GoInfo
{
    public class Info
    {
        public Info() { }

        /// <summary>
        /// Each read rebuilds the path under Common Documents and creates any missing level, outer
        /// folder first, so callers get a folder that exists. A creation failure surfaces as an
        /// exception from the getter.
        /// </summary>
        public static string AppDataPath
        {
            get
            {
                string CommonDocuments = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                CommonDocuments = Path.Combine(CommonDocuments, "GallaRex");

                if (!Directory.Exists(CommonDocuments))
                {
                    Directory.CreateDirectory(CommonDocuments);
                }

                CommonDocuments = Path.Combine(CommonDocuments, "GoBleService");

                if (!Directory.Exists(CommonDocuments))
                {
                    Directory.CreateDirectory(CommonDocuments);
                }

                return CommonDocuments;
            }
        }

        public static string Lang { get; set; } 

        public static string Version = "1.0.4";

        public static string ServiceName = "GoBleService";

        public static int ListenPort = 9100;

        public static string ProcessName = "GoBleService";

        public static string ExeName = "GoBleService.exe";
    }
}
