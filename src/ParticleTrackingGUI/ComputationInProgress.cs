/*
 * Small status window that shows a bold "Computing Grid..." label filling the form, centred on the
 * screen, with no control box, icon or taskbar entry. The constructor builds the controls and, if
 * that fails, disposes the partial form before rethrowing. Dispose releases components when they
 * are set and always reaches the base implementation through finally.
 */
using System;
using System.Windows.Forms;

// Runtime Marshalling libraries:
using System.Runtime.CompilerServices;

// Runtime exceptions:
using System.Runtime.ExceptionServices;


namespace ParticleTrackingGUI
{
	/// <summary> 
	/// Summary for ComputationInProgress
	/// </summary>
	public class ComputationInProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();


			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(171, 72);
			this.label1.TabIndex = 0;
			this.label1.Text = "Computing Grid...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// ComputationInProgress
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(171, 72);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ComputationInProgress";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion


		// ------------------------------------------------
		// Standard Methods
		// ------------------------------------------------
		//
		// -------
		// Init
		// -------
		public ComputationInProgress()
		{
			try
			{
				// Required by VS.NET Designer
				InitializeComponent();
			}
			catch
			{
				this.Dispose(true);
				throw;
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
			}
			else
			{
				base.Dispose(false);
			}

		}




		/// <summary>
		/// Wired to the label's Click event in InitializeComponent; clicking the label has no
		/// effect.
		/// </summary>
		private void label1_Click(object sender, EventArgs e)
		{
		}
	}
}
