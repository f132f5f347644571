/*
 * A small form that shows a success or failure message in the bottom-right corner of the primary
 * screen's working area. A click on either the form or its label closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.Localization;

namespace fileUploadUi.Main
{
    /// <summary>
    /// A small window at the bottom right of the screen saying whether an upload succeeded. A
    /// click closes it. The state images are blank placeholders.
    /// </summary>
    public class PopupForm : GHostForm
    {
        public enum ImageState
        {
            Sucess,
            Failure
        }

        private readonly PictureBox stateImage = new PictureBox { Location = new Point(16, 24), Size = new Size(32, 32), Image = new Bitmap(32, 32) };
        private readonly GLabel message = new GLabel { Location = new Point(60, 0), Size = new Size(220, 80), TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.White };
        private ImageState state;

        public PopupForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(36, 36, 36);
            ClientSize = new Size(296, 80);
            // The position is set to manual so the Location computed next is used in place of the
            // default placement.
            StartPosition = FormStartPosition.Manual;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // For example, a 1920x1040 working area puts the borderless 296x80 form at 1624,960,
            // just above the taskbar.
            Location = new Point(area.Right - Width, area.Bottom - Height);
            Controls.Add(stateImage);
            GControls.Add(message);
            // The label covers most of the form and receives its own clicks, so it needs its own
            // close handler.
            message.Click += (sender, e) => Close();
            Click += (sender, e) => Close();
        }

        public void SetStateImage(ImageState state)
        {
            // The state is stored so that OnLanguageChanged can pick the right text again when the
            // language changes.
            this.state = state;
            OnLanguageChanged(EventArgs.Empty);
        }

        protected override void OnLanguageChanged(EventArgs args)
        {
            base.OnLanguageChanged(args);
            // Any state other than Sucess shows the failure text.
            message.Text = state == ImageState.Sucess
                ? ML.GetText("INF_PopupForm_Success", "Upload succeeded")
                : ML.GetText("INF_PopupForm_Failure", "Upload failed");
        }
    }
}
