/*
 * A list-row control that shows one file and drives its upload. The constructor takes a
 * process-wide id; the delete button raises it in DeleteTaskEvent, and startUploadFile passes it
 * to FileUploadManager as the task id. The task's progress and end arrive on its background
 * thread. They are posted to the SynchronizationContext captured in startUploadFile, so the labels
 * change only on the UI thread. When the task finishes, the row sets Success or Failure and raises
 * TransferCompleteEvent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using fileUploadUi.FileUpload;
using WUL.Ctrls;
using WUL.Localization;

namespace fileUploadUi.Main
{
    /// <summary>
    /// One row of the upload list: the file's name, size and state (progress while uploading),
    /// and a delete button.
    /// </summary>
    public class UploadListItem : GControl
    {
        public enum UploadState
        {
            Waiting,
            Uploading,
            Success,
            Failure
        }

        private static int lastTaskId;

        /// <summary>
        /// The id of this row's upload task, unique from the row's start.
        /// </summary>
        public int fileUploadTaskId;

        public delegate void DeleteTaskHandler(int fileUploadTaskId);
        public delegate void TransferCompleteHandler(object sender, bool isSuccess);

        public event DeleteTaskHandler DeleteTaskEvent;
        public event TransferCompleteHandler TransferCompleteEvent;

        private readonly GLabel labelName = new GLabel { Location = new Point(16, 0), Size = new Size(160, 40), TextAlign = ContentAlignment.MiddleLeft };
        private readonly GLabel labelSize = new GLabel { Location = new Point(189, 0), Size = new Size(72, 40), TextAlign = ContentAlignment.MiddleLeft };
        private readonly GLabel labelState = new GLabel { Location = new Point(269, 0), Size = new Size(80, 40), TextAlign = ContentAlignment.MiddleLeft };
        private readonly GButton buttonDelete = new GButton { Location = new Point(356, 8), Size = new Size(24, 24), Text = "x", BackgroundSkin = "btn_Delete" };

        public UploadListItem(FileInfo file)
        {
            // Interlocked keeps ids unique even when rows are built on several threads; the first
            // row gets 1.
            fileUploadTaskId = Interlocked.Increment(ref lastTaskId);
            Size = new Size(384, 40);
            Margin = Padding.Empty;
            ForeColor = Color.White;
            Font = new Font("Segoe UI", 9F);
            labelName.Text = file.Name;
            labelSize.Text = FormatSize(file.Length);
            GControls.AddRange(new GControl[] { labelName, labelSize, labelState, buttonDelete });
            buttonDelete.Click += (sender, e) =>
            {
                if (DeleteTaskEvent != null) DeleteTaskEvent(fileUploadTaskId);
            };
            ChangeUploadState(UploadState.Waiting);
        }

        public UploadState State { get; private set; }

        public void ChangeUploadState(UploadState state)
        {
            State = state;
            // The text is looked up by the state's name, for example the key
            // INF_UploadListItem_Success, with the bare name as the fallback.
            labelState.Text = ML.GetText("INF_UploadListItem_" + state, state.ToString());
        }

        /// <summary>
        /// Starts the upload task; its end sets Success or Failure and raises TransferCompleteEvent
        /// on the UI thread. A failure is reported through MainForm.CollectUploadResult.
        /// </summary>
        public void startUploadFile(Url url, FileInfo file, string token)
        {
            ChangeUploadState(UploadState.Uploading);
            // Call this on the UI thread: its context is captured here and used for every later
            // label update.
            SynchronizationContext ui = SynchronizationContext.Current;
            FileUploadTask task = FileUploadManager.Instance.StartTask(fileUploadTaskId, url, file, token);
            task.ProgressChanged += percent => ui.Post(_ =>
            {
                // A progress update that arrives after the state has changed is dropped, so a late
                // percentage cannot overwrite Success or Failure.
                if (State == UploadState.Uploading) labelState.Text = percent + "%";
            }, null);
            task.Finished += (sender, error) => ui.Post(_ =>
            {
                ChangeUploadState(error == null ? UploadState.Success : UploadState.Failure);
                if (error != null) MainForm.CollectUploadResult(error);
                if (TransferCompleteEvent != null) TransferCompleteEvent(this, error == null);
            }, null);
        }

        private static string FormatSize(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB" };
            double size = bytes;
            int unit = 0;
            // The size is divided by 1024 until it falls below 1024 or reaches GB. For example,
            // 1,572,864 bytes gives 1.5 MB, while 500 bytes stays 500 B with no decimal.
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return unit == 0 ? bytes + " B" : size.ToString("0.0") + " " + units[unit];
        }
    }
}
