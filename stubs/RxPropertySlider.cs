// Stand-in for the maker's slider control (Jalrono.Net.GUI.RxPropertySlider), which is not part of
// the source: a caption, a track bar and a number box that share one decimal value.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
    public class RxPropertySlider : UserControl, ISupportInitialize
    {
        private readonly Label m_xCaption = new Label();
        private readonly TrackBar m_xTrack = new TrackBar();
        private readonly NumberBox m_xNumber = new NumberBox();
        private readonly ToolTip m_xToolTip = new ToolTip();
        private double m_dStep = 1.0;

        public event EventHandler ValueChanged;

        public RxPropertySlider()
        {
            m_xCaption.Dock = DockStyle.Left;
            m_xCaption.Width = 110;
            m_xCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_xNumber.Dock = DockStyle.Right;
            m_xNumber.Width = 80;
            m_xNumber.Maximum = 100;
            m_xTrack.Dock = DockStyle.Fill;
            m_xTrack.TickStyle = TickStyle.None;
            m_xTrack.AutoSize = false;
            Controls.Add(m_xTrack);
            Controls.Add(m_xNumber);
            Controls.Add(m_xCaption);
            m_xNumber.ValueChanged += (s, e) => { SyncTrack(); ValueChanged?.Invoke(this, EventArgs.Empty); };
            m_xTrack.Scroll += (s, e) => Value = Minimum + (decimal)(m_xTrack.Value * m_dStep);
            SyncTrack();
        }

        public string Caption { get { return m_xCaption.Text; } set { m_xCaption.Text = value; } }
        public uint DecimalPlaces { get { return (uint)m_xNumber.DecimalPlaces; } set { m_xNumber.DecimalPlaces = (int)value; } }
        public uint ValueChangedEventDelay { get; set; }
        public string ToolTipTitle { get { return m_xToolTip.ToolTipTitle; } set { m_xToolTip.ToolTipTitle = value; } }

        public string ToolTipText
        {
            get { return m_xToolTip.GetToolTip(m_xCaption); }
            set { m_xToolTip.SetToolTip(m_xCaption, value); m_xToolTip.SetToolTip(m_xTrack, value); }
        }

        public decimal Minimum
        {
            get { return m_xNumber.Minimum; }
            set { m_xNumber.Minimum = value; SyncTrack(); }
        }

        public decimal Maximum
        {
            get { return m_xNumber.Maximum; }
            set { m_xNumber.Maximum = value; SyncTrack(); }
        }

        public double Step
        {
            get { return m_dStep; }
            set { m_dStep = value > 0 ? value : 1.0; m_xNumber.Increment = (decimal)m_dStep; SyncTrack(); }
        }

        /// <summary>A value outside Minimum..Maximum is clamped to the range.</summary>
        public decimal Value
        {
            get { return m_xNumber.Value; }
            set { m_xNumber.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        private void SyncTrack()
        {
            m_xTrack.Maximum = (int)Math.Min(10000, Math.Max(1, (double)(Maximum - Minimum) / m_dStep));
            m_xTrack.Value = (int)Math.Min(m_xTrack.Maximum, Math.Max(0, (double)(Value - Minimum) / m_dStep));
        }

        public void BeginInit() { }
        public void EndInit() { SyncTrack(); }

        /// <summary>A number box that takes the typed text when it is left, as with Return.</summary>
        private sealed class NumberBox : NumericUpDown
        {
            protected override void OnLostFocus(EventArgs e)
            {
                ValidateEditText();
                base.OnLostFocus(e);
            }
        }
    }
}
