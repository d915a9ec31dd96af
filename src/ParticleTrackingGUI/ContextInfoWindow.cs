/*
 * Builds a "Context Info" window holding a read-only, borderless rich text box and a web browser
 * that fills the client area; both controls are public so callers can fill them with content.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ParticleTrackingGUI
{
    public class ContextInfoWindow : Form
    {
        public RichTextBox TBRichTextDisplay;
        public WebBrowser HtmlDisplay;
        private Container components;

        public ContextInfoWindow()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The web browser is added to Controls before the rich text box, so it sits at the front
        /// of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.TBRichTextDisplay = new RichTextBox();
            this.HtmlDisplay = new WebBrowser();
            this.SuspendLayout();
            // 
            // TBRichTextDisplay
            // 
            this.TBRichTextDisplay.BackColor = SystemColors.Control;
            this.TBRichTextDisplay.BorderStyle = BorderStyle.None;
            this.TBRichTextDisplay.Location = new Point(12, 12);
            this.TBRichTextDisplay.Name = "TBRichTextDisplay";
            this.TBRichTextDisplay.ReadOnly = true;
            this.TBRichTextDisplay.Size = new Size(260, 238);
            this.TBRichTextDisplay.TabIndex = 0;
            this.TBRichTextDisplay.Text = "";
            // 
            // HtmlDisplay
            // 
            this.HtmlDisplay.Dock = DockStyle.Fill;
            this.HtmlDisplay.Location = new Point(0, 0);
            this.HtmlDisplay.MinimumSize = new Size(20, 20);
            this.HtmlDisplay.Name = "HtmlDisplay";
            this.HtmlDisplay.Size = new Size(268, 285);
            this.HtmlDisplay.TabIndex = 1;
            // 
            // ContextInfoWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(268, 285);
            this.Controls.Add(this.HtmlDisplay);
            this.Controls.Add(this.TBRichTextDisplay);
            this.Name = "ContextInfoWindow";
            this.Text = "Context Info";
            this.ResumeLayout(false);
        }
    }
}
