using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using fileUploadUi.Main;
using fileUploadUi.Util;
using Newtonsoft.Json.Linq;
using WUL.Localization;

namespace fileUploadUi
{
    static class Program
    {
        /// <summary>
        /// The handoff is one argument, a JSON object with token, uid, tokenId, cloudType,
        /// filePath, languageCode and softwareName. When an instance already runs, it gets the
        /// handoff and this process ends.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            string handoff = args.Length > 0 ? args[0] : string.Empty;
            if (ProcessShareData.Send(handoff))
            {
                Trace.WriteLine("[Main] Handed over to the running instance");
                return;
            }
            if (!initConfig(handoff))
            {
                Trace.WriteLine("[ERROR] [Main] Unreadable handoff or missing file: " + handoff);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ML.LoadDefaultLanguages("*.dat");
            ML.LoadLangResById(MainForm.languageCode.ToString());
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Reads the handoff into MainForm's statics; false for text that is no such JSON object or
        /// a file that does not exist, leaving the statics as they were.
        /// </summary>
        public static bool initConfig(string args)
        {
            try
            {
                JObject config = JObject.Parse(args);
                FileInfo file = new FileInfo((string)config["filePath"]);
                if (!file.Exists)
                {
                    return false;
                }
                MainForm.LangCode languageCode;
                fileUploadHelper.SoftName softwareName;
                Enum.TryParse((string)config["languageCode"], out languageCode);
                Enum.TryParse((string)config["softwareName"], out softwareName);
                MainForm.token = (string)config["token"] ?? string.Empty;
                MainForm.uid = (int?)config["uid"] ?? -1;
                MainForm.tokenId = (int?)config["tokenId"] ?? -1;
                MainForm.cloudType = (int?)config["cloudType"] ?? -1;
                MainForm.filePath = file;
                MainForm.languageCode = languageCode == 0 ? MainForm.LangCode.en_US : languageCode;
                MainForm.softwareName = softwareName;
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[ERROR] [initConfig] " + ex.Message);
                return false;
            }
        }
    }
}
