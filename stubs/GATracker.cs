// Stand-in for the analytics tracker (see the README): the analytics service is not rebuilt, so each
// event is written to the trace.
using System.Diagnostics;

namespace fileUploadUi.Util
{
    public class GATracker
    {
        public static readonly GATracker Instance = new GATracker();

        public void TrackEvent(string category, string action, string label)
        {
            Trace.WriteLine(string.Format("[GATracker] {0} / {1} / {2}", category, action, label));
        }
    }
}
