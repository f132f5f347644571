/*
 * A borderless, topmost dialog with a message and Yes/No buttons. Each button sets DialogResult,
 * which closes a ShowDialog call with that result. OnLanguageChanged fills all the texts from ML
 * lookups, so they are refreshed whenever the language changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.Localization;

namespace fileUploadUi.Main
{
    /// <summary>
    /// Asks Yes or No; shown with ShowDialog. The state image is a blank placeholder.
    /// </summary>
    public class MessageForm : GHostForm
    {
        public enum ImageState
        {
            CancelTask
        }

        private readonly PictureBox stateImage = new PictureBox { Location = new Point(16, 20), Size = new Size(32, 32), Image = new Bitmap(32, 32) };
        private readonly GLabel message = new GLabel { Location = new Point(60, 8), Size = new Size(240, 56), TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.White };
        private readonly GButton buttonYes = new GButton { Location = new Point(124, 76), Size = new Size(80, 28), ForeColor = Color.White };
        private readonly GButton buttonNo = new GButton { Location = new Point(216, 76), Size = new Size(80, 28), ForeColor = Color.White };

        public MessageForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(36, 36, 36);
            ClientSize = new Size(312, 116);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(stateImage);
            // The G-controls are added through GControls, while the plain PictureBox goes into the
            // WinForms Controls collection.
            GControls.AddRange(new GControl[] { message, buttonYes, buttonNo });
            buttonYes.Click += (sender, e) => DialogResult = DialogResult.Yes;
            buttonNo.Click += (sender, e) => DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Fills the texts through OnLanguageChanged; the constructor itself sets no text, so call
        /// this before showing the form.
        /// </summary>
        public void SetStateImage(ImageState state)
        {
            OnLanguageChanged(EventArgs.Empty);
        }

        protected override void OnLanguageChanged(EventArgs args)
        {
            base.OnLanguageChanged(args);
            // Each text is fetched by key, with the English wording passed as the second argument.
            message.Text = ML.GetText("INF_MessageForm_CancelTask", "Some uploads are not finished. Cancel them and exit?");
            buttonYes.Text = ML.GetText("INF_MessageForm_Yes", "Yes");
            buttonNo.Text = ML.GetText("INF_MessageForm_No", "No");
        }
    }
}
