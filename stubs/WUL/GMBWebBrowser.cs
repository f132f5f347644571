// Stand-in for the maker's embedded browser control, a renderer that is not rebuilt (see the
// README). It shows the URL it was given, raises DocumentCompleted once it is shown, and in place
// of the page has a one-line box: Enter passes the typed text to ObjectForScripting's
// WSClientFunction, as the page does through window.external.
using System;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
    }

    public class GMBWebBrowser : GControl
    {
        private readonly Label address = new Label { Dock = DockStyle.Fill, UseMnemonic = false };
        private readonly TextBox input = new TextBox { Dock = DockStyle.Bottom };
        private Uri url;
        private bool completed;

        public GMBWebBrowser()
        {
            Controls.Add(address);
            Controls.Add(input);
            input.KeyDown += Input_KeyDown;
        }

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

#pragma warning disable 67 // The stand-in loads no page, so it has no navigation error to raise.
        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;
#pragma warning restore 67

        public Uri Url
        {
            get { return url; }
            set { url = value; address.Text = value == null ? string.Empty : value.ToString(); }
        }

        public object ObjectForScripting { get; set; }

        /// <summary>
        /// The view's handle for the WUL.Web calls.
        /// </summary>
        public IntPtr ViewHandle
        {
            get { return Handle; }
        }

        /// <summary>
        /// The posted call runs once the message loop does, after the window is shown.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (completed) return;
            completed = true;
            BeginInvoke(new MethodInvoker(() =>
            {
                if (DocumentCompleted != null) DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(url));
            }));
        }

        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || ObjectForScripting == null) return;
            e.SuppressKeyPress = true;
            string text = input.Text;
            input.Clear();
            ObjectForScripting.GetType().GetMethod("WSClientFunction").Invoke(ObjectForScripting, new object[] { text });
        }
    }
}
