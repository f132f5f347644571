using WUL.Ctrls;

namespace fileUploadUi
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.FLP_Title = new WUL.Ctrls.GFlowLayoutPanel();
            this.Label_Name = new WUL.Ctrls.GLabel();
            this.Label_Size = new WUL.Ctrls.GLabel();
            this.Label_State = new WUL.Ctrls.GLabel();
            this.Btn_Close = new WUL.Ctrls.GButton();
            this.FLP_UploadList = new WUL.Ctrls.GFlowLayoutPanel();
            this.btn_View = new WUL.Ctrls.GButton();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FLP_Title.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FLP_Title
            // 
            this.FLP_Title.AutoScrollMinSize = new System.Drawing.Size(0, 40);
            this.FLP_Title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(36)))), ((int)(((byte)(36)))));
            this.FLP_Title.GControls.AddRange(new WUL.Ctrls.GControl[] {
            this.Label_Name,
            this.Label_Size,
            this.Label_State,
            this.Btn_Close});
            this.FLP_Title.Location = new System.Drawing.Point(0, 0);
            this.FLP_Title.Margin = new System.Windows.Forms.Padding(0);
            this.FLP_Title.Name = "FLP_Title";
            this.FLP_Title.Size = new System.Drawing.Size(400, 40);
            this.FLP_Title.TabIndex = 1;
            this.FLP_Title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FLP_Title_MouseMove);
            // 
            // Label_Name
            // 
            this.Label_Name.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Name.ForeColor = System.Drawing.Color.White;
            this.Label_Name.Location = new System.Drawing.Point(16, 11);
            this.Label_Name.Margin = new System.Windows.Forms.Padding(16, 11, 0, 0);
            this.Label_Name.Name = "Label_Name";
            this.Label_Name.Opacity = 0.72D;
            this.Label_Name.Size = new System.Drawing.Size(116, 18);
            this.Label_Name.Text = "Name";
            this.Label_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label_Name.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FLP_Title_MouseMove);
            // 
            // Label_Size
            // 
            this.Label_Size.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Size.ForeColor = System.Drawing.Color.White;
            this.Label_Size.Location = new System.Drawing.Point(189, 11);
            this.Label_Size.Margin = new System.Windows.Forms.Padding(57, 11, 0, 0);
            this.Label_Size.Name = "Label_Size";
            this.Label_Size.Opacity = 0.72D;
            this.Label_Size.Size = new System.Drawing.Size(64, 18);
            this.Label_Size.TabIndex = 1;
            this.Label_Size.Text = "Size";
            this.Label_Size.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label_Size.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FLP_Title_MouseMove);
            // 
            // Label_State
            // 
            this.Label_State.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold);
            this.Label_State.ForeColor = System.Drawing.Color.White;
            this.Label_State.Location = new System.Drawing.Point(269, 11);
            this.Label_State.Margin = new System.Windows.Forms.Padding(16, 11, 0, 0);
            this.Label_State.Name = "Label_State";
            this.Label_State.Opacity = 0.72D;
            this.Label_State.Size = new System.Drawing.Size(64, 18);
            this.Label_State.TabIndex = 2;
            this.Label_State.Text = "State";
            this.Label_State.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label_State.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FLP_Title_MouseMove);
            // 
            // Btn_Close
            // 
            this.Btn_Close.BackgroundSkin = "btn_MainFormClose";
            this.Btn_Close.Location = new System.Drawing.Point(360, 0);
            this.Btn_Close.Margin = new System.Windows.Forms.Padding(27, 0, 0, 0);
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Size = new System.Drawing.Size(40, 40);
            this.Btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // FLP_UploadList
            // 
            this.FLP_UploadList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FLP_UploadList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(41)))), ((int)(((byte)(41)))));
            this.FLP_UploadList.Location = new System.Drawing.Point(0, 40);
            this.FLP_UploadList.Margin = new System.Windows.Forms.Padding(0);
            this.FLP_UploadList.Name = "FLP_UploadList";
            this.FLP_UploadList.ScrollBarSize = new System.Drawing.Size(8, 0);
            this.FLP_UploadList.Size = new System.Drawing.Size(400, 253);
            this.FLP_UploadList.TabIndex = 2;
            // 
            // btn_View
            // 
            this.btn_View.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_View.AutoSize = true;
            this.btn_View.BackgroundSkin = "btn_Transparent";
            this.btn_View.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.btn_View.ForeColor = System.Drawing.Color.White;
            this.btn_View.Location = new System.Drawing.Point(216, 296);
            this.btn_View.Margin = new System.Windows.Forms.Padding(0);
            this.btn_View.MinimumSize = new System.Drawing.Size(168, 32);
            this.btn_View.Name = "btn_View";
            this.btn_View.Size = new System.Drawing.Size(168, 32);
            this.btn_View.Text = "View uploaded files";
            this.btn_View.Click += new System.EventHandler(this.btn_View_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exitToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.exitToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(36)))), ((int)(((byte)(36)))));
            this.contextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(0, 0);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.MinimumSize = new System.Drawing.Size(0, 0);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip1.Size = new System.Drawing.Size(98, 26);
            this.contextMenuStrip1.Click += new System.EventHandler(this.contextMenuStrip1_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(41)))), ((int)(((byte)(41)))));
            this.ClientSize = new System.Drawing.Size(400, 344);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.GControls.AddRange(new WUL.Ctrls.GControl[] {
            this.FLP_Title,
            this.FLP_UploadList,
            this.btn_View});
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FileUploadTool";
            this.TopMost = true;
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.FLP_Title.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private GFlowLayoutPanel FLP_Title;
        private GFlowLayoutPanel FLP_UploadList;
        private WUL.Ctrls.GButton btn_View;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private GLabel Label_Name;
        private GLabel Label_Size;
        private GLabel Label_State;
        private GButton Btn_Close;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    }
}
