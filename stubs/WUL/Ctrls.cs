// Stand-in for the maker's WUL.Ctrls skinned controls (see the README): plain WinForms controls that
// keep the skin properties and draw no skin.
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WUL.Localization;

namespace WUL.Ctrls
{
    /// <summary>
    /// The children of a control. Enumerating walks a copy, so a child can be removed meanwhile.
    /// </summary>
    public class GControlCollection : IEnumerable
    {
        private readonly Control.ControlCollection controls;

        public GControlCollection(Control.ControlCollection controls)
        {
            this.controls = controls;
        }

        public void Add(Control control)
        {
            controls.Add(control);
        }

        public void AddRange(GControl[] items)
        {
            controls.AddRange(items);
        }

        public void Insert(int index, Control control)
        {
            controls.Add(control);
            controls.SetChildIndex(control, index);
        }

        public void Remove(Control control)
        {
            controls.Remove(control);
        }

        public IEnumerator GetEnumerator()
        {
            Control[] copy = new Control[controls.Count];
            controls.CopyTo(copy, 0);
            return copy.GetEnumerator();
        }
    }

    public class GControl : Control
    {
        public GControl()
        {
            GControls = new GControlCollection(Controls);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public GControlCollection GControls { get; protected set; }
    }

    public class GPanel : GControl
    {
    }

    /// <summary>
    /// Lays its children out one after another, wrapping at its width, and scrolls.
    /// </summary>
    public class GFlowLayoutPanel : GControl
    {
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel { AutoScroll = true, Margin = Padding.Empty };

        public GFlowLayoutPanel()
        {
            Controls.Add(flow);
            GControls = new GControlCollection(flow.Controls);
            flow.MouseMove += (sender, e) => OnMouseMove(e);
        }

        /// <summary>
        /// The flow fills the panel; sized here, as the designer's ResumeLayout(false) lays out no
        /// docked child.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            flow.Size = ClientSize;
        }

        public Size AutoScrollMinSize
        {
            get { return flow.AutoScrollMinSize; }
            set { flow.AutoScrollMinSize = value; }
        }

        /// <summary>
        /// The skinned scroll bar's size; the stand-in keeps the system scroll bar.
        /// </summary>
        public Size ScrollBarSize { get; set; }
    }

    /// <summary>
    /// Text drawn in its ForeColor at the given opacity.
    /// </summary>
    public class GLabel : GControl
    {
        private double opacity = 1;
        private ContentAlignment textAlign = ContentAlignment.TopLeft;

        public double Opacity
        {
            get { return opacity; }
            set { opacity = value; Invalidate(); }
        }

        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int align = (int)textAlign;
            using (Brush brush = new SolidBrush(Color.FromArgb((int)(Math.Max(0, Math.Min(1, opacity)) * 255), ForeColor)))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = (align & 0x111) != 0 ? StringAlignment.Near : (align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                format.LineAlignment = align < 0x10 ? StringAlignment.Near : align < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                format.Trimming = StringTrimming.EllipsisCharacter;
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
        }
    }

    /// <summary>
    /// A clickable label with a thin border in place of its skin.
    /// </summary>
    public class GButton : GLabel
    {
        public GButton()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            Cursor = Cursors.Hand;
        }

        public string BackgroundSkin { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.FromArgb(96, ForeColor)))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }

    /// <summary>
    /// The top-level window. OnLanguageChanged runs when it loads and whenever a language is
    /// loaded.
    /// </summary>
    public class GHostForm : Form
    {
        public GHostForm()
        {
            GControls = new GControlCollection(Controls);
            ML.LanguageLoaded += LanguageLoaded;
        }

        public GControlCollection GControls { get; private set; }

        private bool minimized;

        /// <summary>
        /// Mono's X11 driver reports a hidden window as Normal, so the Minimized asked for is kept
        /// while the window is hidden.
        /// </summary>
        public new FormWindowState WindowState
        {
            get { return !Visible && minimized ? FormWindowState.Minimized : base.WindowState; }
            set { minimized = value == FormWindowState.Minimized; base.WindowState = value; }
        }

        public string SkinName { get; set; }

        public bool SmoothScroll { get; set; }

        protected virtual void OnLanguageChanged(EventArgs args)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnLanguageChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Mono's NotifyIcon(IContainer) does not join the container, so the form's tray icons
        /// are disposed here; left to the finalizer, they fail once the display is closed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ML.LanguageLoaded -= LanguageLoaded;
            if (disposing)
            {
                foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    NotifyIcon icon = field.GetValue(this) as NotifyIcon;
                    if (icon != null) icon.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void LanguageLoaded(object sender, EventArgs e)
        {
            OnLanguageChanged(EventArgs.Empty);
        }
    }
}
