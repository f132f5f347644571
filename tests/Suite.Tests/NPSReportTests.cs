/*
 * Tests the survey window. RunWindow sets Program.iniPath and opens NPSForm2. It feeds JSON
 * messages to WSClientFunction as the page would, then closes the window through the close action.
 * It returns the ini's lines, or null when no ini file exists. The close decides the popup
 * interval and the stored rating. The start test runs the entry point under a German culture and
 * reads the browser URL and filter script from an Idle handler. Parallelization is off for the
 * assembly, so tests that set shared statics run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using NPSReport;
using WUL.Ctrls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Suite.Tests
{
    public class NPSReportTests
    {
        /// <summary>
        /// Opens the survey window as Program does, passes the page's messages, and returns the ini
        /// as the window's close left it.
        /// </summary>
        private static string[] RunWindow(string ini, params string[] messages)
        {
            Program.iniPath = ini;
            using (var form = new NPSForm2("https://survey.example/nps2/?lang=en", new NPSURLPARAM("t", "d", 1, "1.0", "u", 0, 0)))
            {
                form.Show();
                // Lets the browser's posted DocumentCompleted run before any message is passed.
                Application.DoEvents();
                foreach (string message in messages)
                {
                    form.WSClientFunction(message);
                }
                // The close action makes the window dispose itself, which the assertion checks.
                form.WSClientFunction("{\"action\":\"WS_APP_CLOSE_WINDOW\"}");
                Application.DoEvents();
                Assert.True(form.IsDisposed);
            }
            return File.Exists(ini) ? File.ReadAllLines(ini) : null;
        }

        private static string NewIni(string interval)
        {
            string ini = Path.GetTempFileName();
            File.WriteAllLines(ini, new[] { "[Product]", "NPSPopupInterval=" + interval });
            return ini;
        }

        /// <summary>
        /// Starts the program as its user does, on a machine whose locale writes 0,5, and reads the
        /// survey URL and the sendData filter script of the window it opened.
        /// </summary>
        [Fact]
        public void StartBuildsTheSurveyUrlAndFilterScriptFromItsFlags()
        {
            Uri url = null;
            string script = null;
            EventHandler idle = null;
            // Runs once, on the first idle of the message loop that the entry point starts;
            // closing the form ends that loop, so the entry-point call returns.
            idle = (sender, e) =>
            {
                Application.Idle -= idle;
                NPSForm2 form = Application.OpenForms.OfType<NPSForm2>().Single();
                url = form.Controls[0].Controls.OfType<GMBWebBrowser>().Single().Url;
                script = (string)typeof(NPSForm2).GetMethod("buildJS", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                form.Close();
            };
            Application.Idle += idle;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes one half as 0,5, so "-cz 0,5" has to reach the URL and the script as
            // 0.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                typeof(NPSForm2).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-lng", "en", "-email", "tom+nps@example.com", "-cz", "0,5" } });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            var query = HttpUtility.ParseQueryString(url.Query);
            Assert.Equal("email", query["contype"]);
            Assert.Equal("tom+nps@example.com", query["contact"]);
            // The source query parameter carries a JSON object.
            Assert.Equal(0.5, (double)JObject.Parse(query["source"])["cz"]);
            Assert.Contains("blockRatio <= 0.5)", script);
        }

        [Fact]
        public void SubmitThenCloseKeepsRatingFeedbackAndThirtyDays()
        {
            string[] lines = RunWindow(NewIni("7"), "{\"action\":\"WS_APP_SUBMIT\",\"params\":{\"user\":{\"rating\":4,\"feedback\":\"slow\"}}}");
            // A submit sets the interval to 30 and stores the submitted rating and feedback.
            Assert.Equal(new[] { "[Product]", "NPSPopupInterval=30", "NPSRate=4", "NPSFeedback=slow" }, lines);
        }

        [Fact]
        public void CloseWithoutSubmitMovesZeroToSevenAndSevenToThirty()
        {
            // A close without submit steps the interval from 0 to 7 and from 7 to 30.
            Assert.Contains("NPSPopupInterval=7", RunWindow(NewIni("0")));
            Assert.Contains("NPSPopupInterval=30", RunWindow(NewIni("7")));
        }

        [Fact]
        public void MissingIniStaysMissing()
        {
            string ini = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            Assert.Null(RunWindow(ini));
        }

        [Fact]
        public void EmptyMalformedOrActionlessMessagesChangeNothing()
        {
            string[] lines = RunWindow(NewIni("0"), "", null, "{not json", "{\"params\":{}}");
            // With no valid submit, the close writes NPSRate=10 and an empty feedback beside the
            // interval's step from 0 to 7.
            Assert.Equal(new[] { "[Product]", "NPSPopupInterval=7", "NPSRate=10", "NPSFeedback=" }, lines);
        }

        [Fact]
        public void RequestCarriesItsParametersUnderParams()
        {
            var request = new NPSRequest { action = "submit", npsparams = new param { user = new User { rating = 8, feedback = "ok" } } };
            JObject json = JObject.Parse(request.ToString());
            Assert.Equal(8, (int)json["params"]["user"]["rating"]);
            // The serialized request names the field params, not npsparams.
            Assert.Null(json["npsparams"]);
        }
    }
}
