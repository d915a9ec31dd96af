/*
 * A fixed dialog with a caption, a progress bar and a Cancel button, driven from outside during a
 * long image computation. Callers advance the bar obtained from GetProgressBar, change the caption
 * with SetLabelText, and poll the public m_bCanceled flag, which Cancel sets; the hidden control
 * box leaves Cancel as the only button.
 */
namespace ParticleTrackingGUI
{
    public class ProgressWindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ProgressBar m_pxProgressBarImage;
        private System.Windows.Forms.Label m_pxLabelImage;
        private System.Windows.Forms.Button ButtonCancel;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Starts false and is only ever set to true, so a reused window stays canceled.
        /// </summary>
        public System.Boolean m_bCanceled;
        public ProgressWindow()
        {
            InitializeComponent();
            m_bCanceled = false;
        }

        public event System.EventHandler CancelClicked;

        protected void raise_CancelClicked(System.Object sender, System.EventArgs e)
        {
            // Copying the delegate to a local first keeps a handler removed between the null check
            // and the call from causing a null invocation.
            System.EventHandler handler = CancelClicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void InitializeComponent()
        {
            this.m_pxLabelImage = new System.Windows.Forms.Label();
            this.m_pxProgressBarImage = new System.Windows.Forms.ProgressBar();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_pxLabelImage
            // 
            this.m_pxLabelImage.AutoSize = true;
            this.m_pxLabelImage.BackColor = System.Drawing.SystemColors.Control;
            this.m_pxLabelImage.Location = new System.Drawing.Point(21, 25);
            this.m_pxLabelImage.Name = "m_pxLabelImage";
            this.m_pxLabelImage.Size = new System.Drawing.Size(91, 13);
            this.m_pxLabelImage.TabIndex = 2;
            this.m_pxLabelImage.Text = "Processing Image";
            this.m_pxLabelImage.UseWaitCursor = true;
            // 
            // m_pxProgressBarImage
            // 
            this.m_pxProgressBarImage.Location = new System.Drawing.Point(24, 52);
            this.m_pxProgressBarImage.Name = "m_pxProgressBarImage";
            this.m_pxProgressBarImage.Size = new System.Drawing.Size(335, 23);
            this.m_pxProgressBarImage.Step = 1;
            this.m_pxProgressBarImage.TabIndex = 5;
            this.m_pxProgressBarImage.UseWaitCursor = true;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(140, 102);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(98, 28);
            this.ButtonCancel.TabIndex = 6;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.UseWaitCursor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.OnCancelButton);
            // 
            // ProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 142);
            this.ControlBox = false;
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.m_pxProgressBarImage);
            this.Controls.Add(this.m_pxLabelImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressWindow";
            this.Text = "Background Image Computation";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns the live control, so each PerformStep call adds 1 because Step is 1.
        /// </summary>
        public System.Windows.Forms.ProgressBar GetProgressBar()
        {
            return m_pxProgressBarImage;
        }

        public void SetLabelText(System.String LabelText)
        {
            m_pxLabelImage.Text = LabelText;
        }

        /// <summary>
        /// Only records the request; the form stays open until the caller reads the flag.
        /// </summary>
        private void OnCancelButton(System.Object sender, System.EventArgs e)
        {
            m_bCanceled = true;
        }

        protected override void Dispose(System.Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }
    }
}
