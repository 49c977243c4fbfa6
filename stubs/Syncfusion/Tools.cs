// Stand-in for Syncfusion.Windows.Forms.Tools: tabs, status bar, splash, progress bar and toolbar,
// written on plain Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>How the progress bar writes its value.</summary>
    public enum ProgressBarTextStyles { Percentage, Value, Custom }

    /// <summary>Tab control whose pages are TabPageAdv.</summary>
    public class TabControlAdv : TabControl, ISupportInitialize
    {
        public Color ActiveTabColor { get; set; }
        public Color ActiveTabForeColor { get; set; }
        public Size BeforeTouchSize { get; set; }
        public Color CloseButtonForeColor { get; set; }
        public Color CloseButtonHoverForeColor { get; set; }
        public Color CloseButtonPressedForeColor { get; set; }
        public Color InActiveTabForeColor { get; set; }
        public Color SeparatorColor { get; set; }
        public bool ShowSeparator { get; set; }

        /// <summary>The page shown.</summary>
        public new TabPageAdv SelectedTab
        {
            get { return SelectedIndex < 0 || SelectedIndex >= TabCount ? null : (TabPageAdv)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }

        /// <summary>Skips the page's Enter while the index still points at a removed page.</summary>
        protected override void OnEnter(EventArgs e)
        {
            if (SelectedIndex < TabCount) base.OnEnter(e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>One page of a TabControlAdv.</summary>
    public class TabPageAdv : TabPage
    {
        public TabPageAdv(string text) : base(text) { }
    }

    /// <summary>Arguments of a page that is about to close.</summary>
    public class TabPageAdvClosingEventArgs : CancelEventArgs
    {
        public TabPageAdvClosingEventArgs(TabPageAdv page) { TabPageAdv = page; }

        public TabPageAdv TabPageAdv { get; private set; }
    }

    /// <summary>Status bar holding StatusBarAdvPanel controls.</summary>
    public class StatusBarAdv : Panel, ISupportInitialize
    {
        public Size BeforeTouchSize { get; set; }
        public Border3DStyle Border3DStyle { get; set; }
        public Rectangle CustomLayoutBounds { get; set; }
        public Size Spacing { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A text panel of the status bar.</summary>
    public class StatusBarAdvPanel : Label, ISupportInitialize
    {
        public Size BeforeTouchSize { get; set; }
        public Border3DStyle Border3DStyle { get; set; }
        public ButtonBorderStyle BorderSingle { get; set; }

        /// <summary>Sizes the panel to its text.</summary>
        public bool SizeToContent { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (SizeToContent) Width = TextRenderer.MeasureText(Text, Font).Width + 8;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Shows an image over the host form when it first shows, for TimerInterval ms.</summary>
    public class SplashControl : Component
    {
        private Form _hostForm;

        public Image SplashImage { get; set; }
        public int TimerInterval { get; set; }
        public event EventHandler SplashClosed;

        /// <summary>The form over which the splash shows once it is shown.</summary>
        public Form HostForm
        {
            get { return _hostForm; }
            set
            {
                _hostForm = value;
                _hostForm.Shown += (s, e) => ShowSplash();
            }
        }

        /// <summary>Shows the splash centred on the host form and closes it after TimerInterval.</summary>
        public void ShowSplash()
        {
            var size = SplashImage != null ? SplashImage.Size : new Size(320, 200);
            var splash = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                BackgroundImage = SplashImage,
                BackColor = Color.White,
                Size = size,
                Location = new Point(_hostForm.Left + (_hostForm.Width - size.Width) / 2,
                    _hostForm.Top + (_hostForm.Height - size.Height) / 2)
            };
            var timer = new Timer { Interval = Math.Max(1, TimerInterval) };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                splash.Close();
                if (SplashClosed != null && !_hostForm.IsDisposed) SplashClosed(this, EventArgs.Empty);
            };
            splash.Show(_hostForm);
            timer.Start();
        }
    }

    /// <summary>Progress bar that writes its value as a percentage or as value/maximum.</summary>
    public class ProgressBarAdv : Control
    {
        private int _value;
        private int _maximum = 100;

        public ProgressBarAdv()
        {
            DoubleBuffered = true;
        }

        public ProgressBarTextStyles TextStyle { get; set; }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Invalidate(); }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        /// <summary>The text drawn over the bar.</summary>
        private string ProgressText
        {
            get
            {
                if (TextStyle == ProgressBarTextStyles.Value) return _value + "/" + _maximum;
                if (TextStyle == ProgressBarTextStyles.Custom) return Text;
                return (_maximum > 0 ? _value * 100 / _maximum : 0) + "%";
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            e.Graphics.Clear(SystemColors.Control);
            if (_maximum > 0)
                e.Graphics.FillRectangle(Brushes.SteelBlue, 0, 0, (int)((long)r.Width * Math.Min(_value, _maximum) / _maximum), r.Height);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, r.Width - 1, r.Height - 1);
            TextRenderer.DrawText(e.Graphics, ProgressText, Font, r, Color.Black);
        }
    }
}

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    /// <summary>Toolbar of BarItem buttons.</summary>
    public class XPToolBar : ToolStrip
    {
    }

    /// <summary>A button of the toolbar.</summary>
    public class BarItem : ToolStripButton
    {
    }
}
