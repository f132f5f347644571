/*
 * Runs a borderless, always-on-top upload window that lives in the tray and lists uploads newest
 * first. The constructor calls Init, which subscribes to ProcessShareData, places the window at
 * the bottom-right of the screen under the cursor and starts the first upload. Each later request
 * from another process goes through ProcessShareEvent, which calls Program.initConfig and then
 * AddFileUpload. AddFileUpload reads the public static fields, creates a folder, gets an upload
 * link and hands both to a new UploadListItem. Completion callbacks pop up a result window only
 * while the main window is hidden. Exiting cancels any unfinished tasks first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Policy;
using ZALRELIN.Configuration;
using fileUploadUi.FileUpload;
using fileUploadUi.Main;
using System.Drawing;
using WUL.Ctrls;
using fileUploadUi.Util;
using System.Collections.Generic;
using WUL.Localization;


namespace fileUploadUi
{
    /// <summary>
    /// MainForm:The main display interface of the program
    /// </summary>
    public partial class MainForm : GHostForm
    {
        /// <summary>
        /// enum Language code
        /// </summary>
        [System.Reflection.ObfuscationAttribute(Exclude = true)]
        public enum LangCode
        {
            /// <summary>
            /// Every member has an explicit value from 1 to 17, so 0 has no name; languageCode
            /// starts at en_US rather than the type's default.
            /// </summary>
            en_US = 1, zh_CN = 2, zh_TW = 3, ko_KR = 4, ja_JP = 5, it_IT = 6,
            pt_PT = 7, fr_Fr = 8, es_ES = 9, de_DE = 10, ar_SA = 11, ru_RU = 12,
            nl_NL = 13, pl_PL = 14, ro_RO = 15, sv_SE = 16, id_ID = 17
        }

        /// <summary>
        /// These statics hold the settings for the current upload: token, tokenId, cloudType,
        /// filePath and softwareName are read by AddFileUpload, and filePath and softwareName by
        /// CollectUploadResult. Each new upload uses whatever values they hold at that moment.
        /// </summary>
        public static string token = string.Empty;
        public static int uid = -1;
        public static int tokenId = -1;
        public static int cloudType = -1;
        public static FileInfo filePath = null;
        public static LangCode languageCode = LangCode.en_US;
        public static fileUploadHelper.SoftName softwareName = fileUploadHelper.SoftName.Other;

        /// <summary>
        /// Created and subscribed in Init, and its thread is closed in contextMenuStrip1_Click just
        /// before the form closes.
        /// </summary>
        private ProcessShareData processShareData;
        /// <summary>
        /// Holds the one result popup; ShowPopupForm closes any live instance before replacing it.
        /// </summary>
        private PopupForm popupForm;

        /// <summary>
        /// MainForm initializes the constructor
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because Init reads this.Width and this.Height
            // and adds rows to FLP_UploadList.
            Init();
        }


        #region MainInit Method  

        /// <summary>
        /// Init: Initialization of some variables and the display location
        /// </summary>
        private void Init()
        {
            processShareData = new ProcessShareData();
            this.processShareData.MessageShareEvent += ProcessShareEvent;
            // The handler is attached before init() so that no message raised during or after
            // start-up is missed.
            this.processShareData.init();
            Screen s = Screen.FromPoint(new Point(Cursor.Position.X, Cursor.Position.Y));
            // With a working area at (0,0) of 1920x1040 and the 400x344 designer size, x = 0 +
            // 1920 - 400 = 1520 and y = 0 + 1040 - 344 = 696, which puts the window in the
            // bottom-right corner above the taskbar.
            int x = s.WorkingArea.X + s.WorkingArea.Width - this.Width;
            int y = s.WorkingArea.Y + s.WorkingArea.Height - this.Height;
            this.Location = new System.Drawing.Point(x, y);
            AddFileUpload();
        }

        /// <summary>
        /// ProcessShareEvent: receives file information sent by the other processes and adds it to the list prepared for upload
        /// </summary>
        /// <param name="args">arguments sent by the other process</param>
        private void ProcessShareEvent(string args)
        {
            Trace.WriteLine("[ProcessShareEvent] Start adding to upload files");
            // If initConfig rejects the arguments, no row is added and the window's state is left
            // unchanged.
            if (!Program.initConfig(args))
            {
                return;
            }
            // The close button and the tray icon hide the window and also set it to Minimized, so
            // Minimized here means hidden. A new request brings the window back and records that
            // it was shown automatically.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
                GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                "DisplayTransferDocument",
                                                "Auto");
            }
            AddFileUpload();
        }

        /// <summary>
        /// AddFileUpload: adding files to a list prepared for upload
        /// </summary>
        private bool AddFileUpload()
        {
            string uploadUrl = string.Empty;
            // The row is added before any network call, so the user sees an entry even when the
            // folder or link step fails; every failure path marks that row Failure.
            UploadListItem item = AddUploadFileUi();
            try
            {
                // Both helper calls must succeed in order: the folder result is also passed to
                // GetUploadUrl and, after the upload starts, to UploadFileInfoAsyn. An empty
                // string from either call counts as failure.
                string fixedFileUrl = fileUploadHelper.CreateFolder(token, tokenId, cloudType, softwareName);
                if (fixedFileUrl != string.Empty)
                {
                    uploadUrl = fileUploadHelper.GetUploadUrl(token, tokenId, cloudType, filePath, fixedFileUrl, softwareName);
                }
                else
                {
                    item.ChangeUploadState(UploadListItem.UploadState.Failure);
                    Trace.WriteLine("[ERROR] [AddFileUpload] Failed to create the folder!");
                    return false;
                }
                if (uploadUrl != string.Empty)
                {
                    Trace.WriteLine("[AddFileUpload] Began to upload files!");
                    item.startUploadFile(new Url(uploadUrl), filePath, token);
                    fileUploadHelper.UploadFileInfoAsyn(fixedFileUrl);
                }
                else
                {
                    item.ChangeUploadState(UploadListItem.UploadState.Failure);
                    Trace.WriteLine("[ERROR] [AddFileUpload] Access to upload link failure!");
                    return false;
                }
            }
            catch (Exception)
            {
                Trace.Write("[ERROR] [AddFileUpload] : CreateFolder or GetUploadUrl Crash!");
                item.ChangeUploadState(UploadListItem.UploadState.Failure);
                CollectUploadResult("CreateFolder or GetUploadUrl Crash!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// AddUploadFileUi: Set UploadListItem parameters, display on the UI
        /// </summary>
        /// <returns>item:UploadListItem</returns>
        private UploadListItem AddUploadFileUi()
        {
            UploadListItem item = new UploadListItem(filePath);
            item.DeleteTaskEvent += closeList;
            item.TransferCompleteEvent += fileUploadComplete;
            // Inserting at index 0 keeps the newest upload at the top of the list.
            this.FLP_UploadList.GControls.Insert(0, item);
            return item;
        }
        #endregion

        #region CallBack After Uploading 
        /// <summary>
        /// closeList : Close the UploadListItem
        /// </summary>
        private void closeList(int fileUploadTaskId)
        {
            // The cast in this loop relies on every control in FLP_UploadList being an
            // UploadListItem; AddUploadFileUi is the only code here that adds to it.
            foreach (UploadListItem item in this.FLP_UploadList.GControls)
            {
                if (item.fileUploadTaskId == fileUploadTaskId)
                {
                    // The task is cancelled in FileUploadManager before its row is removed, so
                    // removing the row does not leave the transfer running.
                    FileUploadManager.Instance.CancelTask(item.fileUploadTaskId);
                    this.FLP_UploadList.GControls.Remove(item);
                }
            }
        }

        /// <summary>
        /// fileUploadComplete : Callback after uploading, PopupForm will display
        /// </summary>
        private void fileUploadComplete(object sender, bool isSuccess)
        {
            PopupForm.ImageState state = isSuccess ? PopupForm.ImageState.Sucess : PopupForm.ImageState.Failure;
            ShowPopupForm(state);
        }

        /// <summary>
        /// ShowPopupForm : Display PopupForm to users
        /// </summary>
        private void ShowPopupForm(PopupForm.ImageState state)
        {
            // The popup is shown only while the main window is hidden; when the list is visible,
            // the row itself shows the result.
            if (!this.Visible)
            {
                if (popupForm == null)
                {
                    popupForm = new PopupForm();
                    popupForm.SetStateImage(state);
                    popupForm.Show();
                }
                else
                {
                    if (popupForm.IsDisposed)
                    {
                        popupForm = new PopupForm();
                        popupForm.SetStateImage(state);
                        popupForm.Show();
                    }
                    else
                    {
                        // An existing popup that is still open is closed first, so at most one
                        // result popup is on screen; the three branches then build a new popup in
                        // the same way.
                        popupForm.Close();
                        popupForm = new PopupForm();
                        popupForm.SetStateImage(state);
                        popupForm.Show();
                    }
                }
            }
        }
        #endregion


        #region [Main] Buttons event in UI

        /// <summary>
        /// MainForm_SizeChanged : Hide MainForm if minimized
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // Because ShowInTaskbar is false, hiding on minimize leaves the tray icon as the only
            // way back to the window.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// FLP_Title_MouseMove : mouse move over the title bar
        /// </summary>
        private void FLP_Title_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Btn_Close_Click : Close the MainForm, hide it into the tray
        /// </summary>
        private void Btn_Close_Click(object sender, EventArgs e)
        {
            // Hide runs first. Setting Minimized afterwards raises SizeChanged, which calls Hide
            // again to no effect, and leaves the state that ProcessShareEvent and the tray click
            // check for.
            this.Hide();
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// btn_View_Click : open WCC, or its online page if WCC is not installed
        /// </summary>
        private void btn_View_Click(object sender, EventArgs e)
        {
            string wccPath = CheckWCC();
            // CheckWCC returns an empty string unless both its ini file and the install path named
            // in it exist; in that case the web page is opened instead.
            if (wccPath == string.Empty)
            {
                string url = "https://creative-center.example";
                OpenUrl(url, false);
                Trace.WriteLine("[btn_View_Click] open inclowdz url");
                GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                "ClickViewFiles",
                                                "InClowdzOnline");
                return;
            }
            // The install path is wrapped in double quotes before being used as the file name to
            // start.
            wccPath = "\"" + wccPath + "\"";
            System.Diagnostics.Process.Start(new ProcessStartInfo(wccPath));
            Trace.WriteLine("[btn_View_Click] open wcc.exe");
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                            "ClickViewFiles",
                                            "WCC");
        }

        /// <summary>
        /// contextMenuStrip1_Click: Cancel all upload tasks and exit
        /// </summary>
        private void contextMenuStrip1_Click(object sender, EventArgs e)
        {
            // The handler is attached to the whole context menu strip, so a click on it starts the
            // exit. A null task list skips the prompt and the cancel step but still exits.
            List<FileUploadTask> tasks = FileUploadManager.Instance.GetFileUploadsTask();
            if (tasks != null)
            {
                bool doExist = false;
                foreach (FileUploadTask task in tasks)
                {
                    // The prompt appears if any task is in a state other than Completed. Choosing
                    // No returns and leaves the application running.
                    if (task.State != ZALRELIN.Device.AsyncTaskState.Completed)
                    {
                        doExist = true;
                    }
                }
                if (doExist)
                {
                    MessageForm mess = new MessageForm();
                    mess.SetStateImage(MessageForm.ImageState.CancelTask);
                    if (mess.ShowDialog(this) == DialogResult.No)
                    {
                        return;
                    }
                }
                FileUploadManager.Instance.CancelAlltask();
            }
            processShareData.CloseThread();
            Trace.WriteLine("[contextMenuStrip1_Click] Out of the current process, goodbye!");
            this.Close();
        }

        /// <summary>
        /// notifyIcon1_MouseClick : make UI hide or display through click notifyIcon
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only a left click toggles the window. Normal hides it, and any other state,
                // Minimized or Maximized, shows it in Normal state and records the tray-icon
                // event.
                switch (this.WindowState)
                {
                    case FormWindowState.Normal:
                        this.Hide();
                        this.WindowState = FormWindowState.Minimized;
                        break;
                    default:
                        this.Show();
                        this.WindowState = FormWindowState.Normal;
                        GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                            "DisplayTransferDocument",
                            "ExeIcon");
                        break;
                }
            }
        }

        /// <summary>
        /// Open url with default web browser.
        /// </summary>
        /// <param name="url">The url want to open.</param>
        /// <param name="openInNewWindow">If open url in new window，set param-true.</param>
        private bool OpenUrl(string url, bool openInNewWindow)
        {
            bool returnResult = false;
            // A null or empty url returns false without starting any process.
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                    returnResult = true;
                }
                catch (Exception)
                {
                    // The openInNewWindow flag only matters in this fallback; the shell-execute
                    // path ignores it.
                    returnResult = OpenUrlWithIE(url, openInNewWindow);
                }
            }
            return returnResult;
        }

        /// <summary>
        /// Open url use IE.
        /// </summary>
        private bool OpenUrlWithIE(string url, bool openInNewWindow)
        {
            try
            {
                string parameters;
                // For example, url "x" with openInNewWindow true gives the arguments "-new x". Any
                // exception while starting the process returns false.
                if (openInNewWindow)
                    parameters = "-new " + url;
                else
                {
                    parameters = url;
                }
                Process.Start(new ProcessStartInfo("iexplore.exe", parameters));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///CheckWCC :Get right Syromex Creative Center installion path
        /// </summary>
        private string CheckWCC()
        {
            string path = string.Empty;
            //check WCC is installed or not
            string wccIniPath = @"C:\ProgramData\Syromex\Syromex Creative Center\AppInstallInfo\wcc.ini";
            if (File.Exists(wccIniPath))
            {
                var config = new IniConfig(wccIniPath);
                // If the key is missing, ReadValue falls back to string.Empty, File.Exists returns
                // false for it, and the method returns empty.
                string wccInsPath = config.ReadValue("appinstallinfo", "installpath", string.Empty);
                if (File.Exists(wccInsPath))
                {
                    path = wccInsPath;
                    return path;
                }
            }
            return path;
        }

        #endregion

        #region Do some transformation to languages
        protected override void OnLanguageChanged(EventArgs args)
        {
            // The base handler runs first; then each visible text is looked up by key, with the
            // designer's English text passed as the second argument.
            base.OnLanguageChanged(args);
            Label_State.Text = ML.GetText("INF_MainForm_State", "State");
            Label_Name.Text = ML.GetText("INF_MainForm_Name", "Name");
            Label_Size.Text = ML.GetText("INF_MainForm_Size", "Size");
            btn_View.Text = ML.GetText("INF_MainForm_View", "View uploaded files");
        }
        #endregion

        /// <summary>
        /// CollectUploadResult: Collect Uploading information for GA
        /// </summary>
        public static void CollectUploadResult(string errMsg = "")
        {
            // Sends six events under the "CloudDoc_Upload_Document" category: file extension, size
            // in bytes from FileInfo.Length, a time of "0", the app name, a "Failure" result and
            // errMsg. It needs filePath to be set, because it reads that field's properties
            // directly.
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                     "UploadDocumentFormat",
                                                     filePath.Extension);
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                    "UploadDocumentSize",
                                                    filePath.Length.ToString());
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                    "UploadDocumentTime",
                                                    "0");
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                    "UploadDocumentAppName",
                                                    softwareName.ToString());
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                    "UploadDocumentResults",
                                                    "Failure");
            GATracker.Instance.TrackEvent("CloudDoc_Upload_Document",
                                                    "UploadDocumentErrMsg",
                                                    errMsg);
        }

        private void exitToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
        }

        private void exitToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
        }

    }
}
