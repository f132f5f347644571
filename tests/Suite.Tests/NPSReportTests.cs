using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using NPSReport;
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
                Application.DoEvents();
                foreach (string message in messages)
                {
                    form.WSClientFunction(message);
                }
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

        [Fact]
        public void SubmitThenCloseKeepsRatingFeedbackAndThirtyDays()
        {
            string[] lines = RunWindow(NewIni("7"), "{\"action\":\"WS_APP_SUBMIT\",\"params\":{\"user\":{\"rating\":4,\"feedback\":\"slow\"}}}");
            Assert.Equal(new[] { "[Product]", "NPSPopupInterval=30", "NPSRate=4", "NPSFeedback=slow" }, lines);
        }

        [Fact]
        public void CloseWithoutSubmitMovesZeroToSevenAndSevenToThirty()
        {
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
            Assert.Equal(new[] { "[Product]", "NPSPopupInterval=7", "NPSRate=10", "NPSFeedback=" }, lines);
        }

        [Fact]
        public void RequestCarriesItsParametersUnderParams()
        {
            var request = new NPSRequest { action = "submit", npsparams = new param { user = new User { rating = 8, feedback = "ok" } } };
            JObject json = JObject.Parse(request.ToString());
            Assert.Equal(8, (int)json["params"]["user"]["rating"]);
            Assert.Null(json["npsparams"]);
        }
    }
}
