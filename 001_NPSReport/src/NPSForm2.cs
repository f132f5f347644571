using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using WUL.Ctrls;
using WUL.Localization;
using WUL.Engine;
using ZALRELIN.Common;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.IO;
using ZALRELIN.Configuration;

namespace NPSReport
{
    /// <summary>
    /// Receives the raw JSON string the survey page passes to the host; null or empty strings are
    /// ignored by the handler.
    /// </summary>
    public delegate void JsCallBack(string json);

    [ComVisible(true)]
    [Obfuscation]
    public class JsCallManager
    {
        private JsCallBack onCallBack = null;
        public JsCallManager(JsCallBack callBack)
        {
            onCallBack = callBack;
        }
        [Obfuscation]
        public void WSClientFunction(string json)
        {
            // With no callback the page's message is dropped silently.
            if (onCallBack != null)
            {
                onCallBack(json);
            }
        }
    }

    /// <summary>
    /// Public fields are serialized by ToString and sent in the URL's source parameter, so renaming
    /// a field changes the keys the survey page receives.
    /// </summary>
    [Obfuscation]
    public class NPSURLPARAM
    {
        public string uid = string.Empty;
        //公司级账户ID
        public string tid;
        //注册设备id
        public string did;
        //产品id
        public int pid;
        //产品版本号
        public string pv;
        //产品用户类型
        public int ut;
        public double cz;

        public NPSURLPARAM(string tid, string did, int pid, string pv, string uid, int ut,double cz)
        {
            this.tid = tid;
            this.did = did;
            this.pid = pid;
            this.pv = pv;
            this.uid = uid;
            this.ut = ut;
            this.cz = cz;
        }

        public override string ToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }

    public class NPSForm2 : GHostForm
    {
        private bool loadError = false;
        private bool loadFinished = false;
        private bool submitClose = false;
        private NPSURLPARAM m_params;
        private JsCallBack callBack = null;
        private JsCallManager jsCallback = null;

        /// <summary>
        /// Win32 CS_DROPSHADOW with the class-style index. SetClassLong changes the window class,
        /// so every window of that class gets the shadow.
        /// </summary>
        private const int CS_DROPSHADOW = 0x20000;// 0x00020000; 
        private const int GCL_STYLE = (-26);
        private const int WM_NPS_HANDLE = 3490;

        private IContainer components;
        private GPanel gPanel1;
        private System.Windows.Forms.Timer timer1;
        private GMBWebBrowser gmbWebBrowser1;

        //增加窗体阴影效果
        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        public static extern int SetClassLong(
        IntPtr hwnd,
        int nIndex,
        int dwNewLong);
        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        public static extern int GetClassLong(
        IntPtr hwnd,
        int nIndex);

        [DllImport("WUL.Web.dll", EntryPoint = "wkeWebFrameGetMainFrame", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern IntPtr wkeWebFrameGetMainFrame(IntPtr webView);

        [DllImport("WUL.Web.dll", EntryPoint = "wkeRunJsByFrame", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern long wkeRunJsByFrame(IntPtr webView, IntPtr frameId, IntPtr script, [MarshalAs(UnmanagedType.I1)]Boolean isInClosure);

        [DllImport("WUL.Web.dll", EntryPoint = "wkeGlobalExec", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern IntPtr wkeGlobalExec(IntPtr webView);

      

        public NPSForm2(string sURL,NPSURLPARAM aParams)
        {
            InitializeComponent();
            // Reading Handle forces the window handle to exist, so the class style is in place
            // before the form is first shown.
            SetClassLong(
               this.Handle,
               GCL_STYLE,
               GetClassLong(this.Handle, GCL_STYLE) | CS_DROPSHADOW);
            m_params = aParams;
            ShowInTaskbar = false;//隐藏任务栏
            TopMost = true;//顶端
            callBack = new JsCallBack(WSClientFunction);

            gmbWebBrowser1.Url = new Uri(sURL);
            jsCallback = new JsCallManager(callBack);
            
            gmbWebBrowser1.ObjectForScripting = jsCallback;

            gmbWebBrowser1.DocumentCompleted += GmbWebBrowser1_DocumentCompleted;
            gmbWebBrowser1.NavigateError += GmbWebBrowser1_NavigateError;

            SkinName = "1";
            AllowTransparency = false;
            
            FormClosed += new FormClosedEventHandler(NPSForm2_FormClosed);

        }
        /// <summary>
        /// Written to the settings file as is when the window closes without a submit.
        /// </summary>
        private int lastRating = 10;
        private string lastFeedback = "";
        /// <summary>
        /// Setting loadError keeps OnShown from starting the load watchdog.
        /// </summary>
        private void GmbWebBrowser1_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            loadError = true;
            this.Close();
        }

        /// <summary>
        /// The pinned UTF-8 buffer is only valid inside the fixed block, so the native call must be
        /// finished with it before returning.
        /// </summary>
        public static long wkeRunJsByFrame(IntPtr webView, IntPtr frameId, String script, Boolean isInClosure)
        {
            unsafe
            {
                fixed (byte* pScript = System.Text.UTF8Encoding.UTF8.GetBytes(script + "\0"))
                {
                    return wkeRunJsByFrame(webView, frameId, (IntPtr)pScript, isInClosure);
                }
            }
        }

        public void InvokeScript(string script)
        {
            IntPtr webView = this.gmbWebBrowser1.ViewHandle;
            IntPtr frameId = wkeWebFrameGetMainFrame(webView);
            wkeRunJsByFrame(webView, frameId, script, false);
        }

        /// <summary>
        /// loadFinished is set before the cz check, so the watchdog treats the page as loaded even
        /// when no script is injected.
        /// </summary>
        private void GmbWebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            loadFinished = true;
            if(m_params.cz==0)
            {
                return;
            }
            InvokeScript(buildJS());
        }

        /// <summary>
        /// Settings are only updated when the file already exists; it is never created here.
        /// Interval schedule: a submit always gives 30; otherwise 0 becomes 7, 7 becomes 30, and
        /// any other stored value is kept. Example: first dismissal 7, second 30, later ones stay
        /// 30.
        /// </summary>
        private void NPSForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            Loger.WriteLine(Program.iniPath, LogLevel.Error);
            if (File.Exists(Program.iniPath))
            {
                try
                {
                    Loger.WriteLine(" Create IniConfig ", LogLevel.Error);
                    IniConfig conf = new IniConfig(Program.iniPath);
                    Loger.WriteLine(" Create IniConfig end ", LogLevel.Error);

                    int NPSPopupInterval = conf.ReadInt("Product", "NPSPopupInterval", 0);
                    if (submitClose)
                    {
                        NPSPopupInterval = 30;
                    }
                    else if(NPSPopupInterval == 0)
                    {
                        NPSPopupInterval = 7;
                    }
                    else if (NPSPopupInterval == 7)
                    {
                        NPSPopupInterval = 30;
                    }

                    conf.WriteInt("Product", "NPSPopupInterval", NPSPopupInterval);
                    // The interval is already written, so a failure here loses only the rating and
                    // feedback.
                    try
                    {
                        conf.WriteInt("Product", "NPSRate", lastRating);
                        conf.WriteValue("Product", "NPSFeedback", lastFeedback);
                    }
                    catch(Exception ex)
                    {
                        Loger.Write(ex);
                    }

                    Loger.WriteLine(string.Format(" Write NPSPopupInterval ={0}", NPSPopupInterval), LogLevel.Error);
                }
                catch (Exception ex)
                {
                    Loger.Write(ex);
                }
            }
        }

        private void SetWindowRegion()
        {
            System.Drawing.Region oldregion = this.Region;
            System.Drawing.Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
            using (System.Drawing.Drawing2D.GraphicsPath gp = this.GetRoundedRectPath(r, 14))
            {
                this.Region = new Region(gp);
            }
            if (oldregion != null)
            {
                oldregion.Dispose();
            }
        }

        /// <summary>
        /// diameter equals radius, so a radius of 14 gives a 14-pixel arc box. For 440x560 the arcs
        /// sit at (0,0), (426,0), (426,546) and (0,546), clockwise from top-left.
        /// </summary>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();

            path.AddArc(arcRect, 180, 90);

            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The rounded region applies only to the normal state; maximized or minimized clears it.
        /// </summary>
        private void NPSForm2_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                SetWindowRegion();
            }
            else
            {
                this.Region = null;
            }
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            if (loadError) return;
            timer1.Start();
        }

        /// <summary>
        /// Wraps the page's sendData: events at step 2 with rating below 6 are dropped when
        /// Math.random(), which lies in [0,1), is at most cz; all other events are forwarded. A cz
        /// of 1 or more drops every such event. Doubled braces are string.Format escapes.
        /// </summary>
        private string buildJS()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, @"                
           var oldSendData = sensorsDataAnalytic201505.kit.sendData;                               
           sensorsDataAnalytic201505.kit.sendData = (e, t)=>{{    
               let blockRatio = Math.random(); 
               if (e.properties['step'] == 2 && e.properties['rating'] < 6 && blockRatio <= {0}) 
                {{ 
                    //alert(blockRatio); 
                }}
                else 
                {{ oldSendData(e,t);}}
             }};
            ", m_params.cz);
        }
        /// <summary>
        /// submitClose is set before the rating is parsed, so a submit whose rating fails to parse
        /// still counts as submitted for the interval while lastRating keeps its value.
        /// </summary>
        [Obfuscation]
        public void WSClientFunction(string json)
        {
            try
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }

                JObject jObject = JObject.Parse(json);
                if (jObject != null)
                {
                    // A message without "action" throws and is only logged.
                    string cmd = jObject["action"].ToString();
                    if (cmd == "WS_APP_SUBMIT")
                    {
                        submitClose = true;
                        lastRating = Int32.Parse(jObject["params"]["user"]["rating"].ToString());
                        lastFeedback = jObject["params"]["user"]["feedback"].ToString();
                    }
                    if (cmd == "WS_APP_CLOSE_WINDOW")
                    { this.Close(); }
                }
            }
            catch (System.Exception ex)
            {
                Loger.Write(ex);
            }
        }

        /// <summary>
        /// One-shot 5-second watchdog started from OnShown; if the page has not finished loading by
        /// then, the whole application exits.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            
            if (!loadFinished)
            {
                Application.Exit();
            }
        }
        #region 生成的代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gPanel1 = new WUL.Ctrls.GPanel();
            this.gmbWebBrowser1 = new WUL.Ctrls.GMBWebBrowser();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gPanel1
            // 
            this.gPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPanel1.GControls.Add(this.gmbWebBrowser1);
            this.gPanel1.Location = new System.Drawing.Point(0, 0);
            this.gPanel1.Name = "gPanel1";
            this.gPanel1.Size = new System.Drawing.Size(440, 560);
            // 
            // gmbWebBrowser1
            // 
            this.gmbWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gmbWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.gmbWebBrowser1.Name = "gmbWebBrowser1";
            this.gmbWebBrowser1.Size = new System.Drawing.Size(440, 560);
            this.gmbWebBrowser1.TabStop = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // NPSForm2
            // 
            this.ClientSize = new System.Drawing.Size(440, 560);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.GControls.Add(this.gPanel1);
            this.Name = "NPSForm2";
            this.SkinName = "11";
            this.SmoothScroll = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Resize += new System.EventHandler(this.NPSForm2_Resize);
            this.gPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
