using System;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using ZALRELIN.Common;
using WUL.Localization;
using WUL.Engine;
using System.IO;
using ZALRELIN.Configuration;
using System.Threading;

namespace NPSReport
{
    static class Program
    {
        /// <summary>
        /// Stays null without -iniPath; File.Exists(null) returns false, so nothing is written on
        /// close.
        /// </summary>
        public static string iniPath;
        public static int msgHandle;

        [STAThread]
        static void Main(string[] CmdArgs)
        {
            InitLog();
            Loger.WriteLine("start", LogLevel.Error);

            string lang = String.Empty;
            // A failed TryParse sets the out value to 0, so "-pid abc" gives 0, not this default.
            // A bad -cz likewise gives 0 and disables the analytics script.
            int productVersion = 14204;
            string version = String.Empty;
            string email = String.Empty;
            string phone = String.Empty;
            string sUid = String.Empty;
            int userType = 0;
            string tid = String.Empty;
            string did = String.Empty;
            string style = String.Empty;
            double cz = 0;
            // Each flag takes the next argument as its value. The match is by prefix, so "-pidX"
            // also counts as -pid.
            for (int i = 0; i < CmdArgs.Length - 1; i++)
            {
                if (CmdArgs[i].StartsWith("-pid"))
                {
                    Int32.TryParse(CmdArgs[i + 1], out productVersion);
                }
                if (CmdArgs[i].StartsWith("-pv"))
                {
                    version = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-lng"))
                {
                    lang = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-email"))
                {
                    email = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-phone"))
                {
                    phone = CmdArgs[i + 1];
                }

                if (CmdArgs[i].StartsWith("-uid"))
                {
                    sUid = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-ut"))
                {
                    Int32.TryParse(CmdArgs[i + 1], out userType);
                }
                if (CmdArgs[i].StartsWith("-tid"))
                {
                    tid = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-did"))
                {
                    did = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-style"))
                {
                    style = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-iniPath"))
                {
                    iniPath = CmdArgs[i + 1];
                }
                if (CmdArgs[i].StartsWith("-msgHandle"))
                {
                    Int32.TryParse(CmdArgs[i + 1], out msgHandle);
                }
                if (CmdArgs[i].StartsWith("-cz"))
                {
                    double.TryParse(CmdArgs[i + 1], out cz);
                }
            }

            // The contact placeholder carries the email argument, and source carries the JSON from
            // NPSURLPARAM.ToString.
            const string infoUrl = "https://survey.example/nps2/?embed=desktop&lang={0}&contype={1}&contact={2}&theme={3}&source={4}";

            var npsparams = new NPSURLPARAM(tid, did, productVersion, version, sUid, userType, cz);
            // An empty email or one containing "@" gives "email"; any other value is treated as a
            // mobile number.
            string contype = "email";

            if (!string.IsNullOrEmpty(email))
            {
                if (!email.Contains("@"))
                    contype = "mobile";
            }

            string sUrl = string.Format(infoUrl, Uri.EscapeDataString(lang), contype, Uri.EscapeDataString(email), Uri.EscapeDataString(style), Uri.EscapeDataString(npsparams.ToString()));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            //加载多语言资源
            ML.LoadDefaultLanguages("*.dat");
            ML.LoadLangResById("ENU");

            //加载皮肤
            SkinEngine.ChangeSkin("Default");

            Application.Run(new NPSForm2(sUrl, npsparams));
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Loger.WriteLine("CurrentDomain_UnhandledException", LogLevel.Error);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Loger.Write(e.Exception);
        }

        //记录日志 只记录DateTime
        class TimeTextWriterTraceListener : TextWriterTraceListener
        {
            public TimeTextWriterTraceListener(string fileName) : base(fileName) { }
            /// <summary>
            /// Empty messages are dropped; lines containing "========" get no timestamp.
            /// </summary>
            public override void WriteLine(string message)
            {
                if (string.IsNullOrEmpty(message)) return;
                try
                {
                    if ((this.TraceOutputOptions & TraceOptions.DateTime) == TraceOptions.DateTime && message.IndexOf("========") == -1)
                    {
                        base.Write(DateTime.Now.ToString());
                        base.Write(" ");
                    }
                    base.WriteLine(message);
                }
                catch (Exception e)
                {
                    Loger.Write(e);
                }
            }
        }

        private static void InitLog()
        {
            // Writes to a "log" folder beside the executable, in a file named after it.
            var Listener = new TimeTextWriterTraceListener(Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "log"), Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".log"));
            Listener.TraceOutputOptions |= TraceOptions.DateTime;
            // AutoFlush keeps log lines on disk even when the watchdog ends the process through
            // Application.Exit.
            System.Diagnostics.Trace.AutoFlush = true;
            System.Diagnostics.Trace.Listeners.Add(Listener);
        }
    }
}
