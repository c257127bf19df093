/*
 * Runs a small freehand drawing window in which pressing the mouse on the white panel starts a
 * stroke, each move while captured draws a segment from the last point in the chosen color, and
 * release draws the final segment. Strokes are drawn straight onto the panel's window and never
 * stored, so repainting the panel erases them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace scribble
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class ScribbleForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button clear_;
		private System.Windows.Forms.RadioButton black_;
		private System.Windows.Forms.RadioButton red_;
		private System.Windows.Forms.RadioButton green_;
		private System.Windows.Forms.RadioButton blue_;
		private System.Windows.Forms.Panel panel_;
		private Color color_;
		private Point point_;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScribbleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This must run after InitializeComponent, so these Color tags replace the
			// empty-string tags set there; color_Click casts Tag to Color and relies on them.
			black_.Tag = Color.Black;
			red_.Tag = Color.Red;
			green_.Tag = Color.Green;
			blue_.Tag = Color.Blue;

			// Starts in black, matching the button checked below.
			color_ = (Color)black_.Tag;
			black_.Checked = true;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.clear_ = new System.Windows.Forms.Button();
			this.black_ = new System.Windows.Forms.RadioButton();
			this.red_ = new System.Windows.Forms.RadioButton();
			this.green_ = new System.Windows.Forms.RadioButton();
			this.blue_ = new System.Windows.Forms.RadioButton();
			this.panel_ = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// clear_
			// 
			this.clear_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.clear_.Location = new System.Drawing.Point(280, 208);
			this.clear_.Name = "clear_";
			this.clear_.Size = new System.Drawing.Size(56, 32);
			this.clear_.TabIndex = 1;
			this.clear_.Text = "まっさら";
			this.clear_.Click += new System.EventHandler(this.clear_Click);
			// 
			// black_
			// 
			this.black_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.black_.Location = new System.Drawing.Point(8, 216);
			this.black_.Name = "black_";
			this.black_.Size = new System.Drawing.Size(56, 24);
			this.black_.TabIndex = 2;
			this.black_.Text = "くろ";
			this.black_.Click += new System.EventHandler(this.color_Click);
			// 
			// red_
			// 
			this.red_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.red_.ForeColor = System.Drawing.Color.Red;
			this.red_.Location = new System.Drawing.Point(72, 216);
			this.red_.Name = "red_";
			this.red_.Size = new System.Drawing.Size(56, 24);
			this.red_.TabIndex = 3;
			this.red_.Tag = "";
			this.red_.Text = "あか";
			this.red_.Click += new System.EventHandler(this.color_Click);
			// 
			// green_
			// 
			this.green_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.green_.ForeColor = System.Drawing.Color.Green;
			this.green_.Location = new System.Drawing.Point(136, 216);
			this.green_.Name = "green_";
			this.green_.Size = new System.Drawing.Size(56, 24);
			this.green_.TabIndex = 4;
			this.green_.Tag = "";
			this.green_.Text = "みどり";
			this.green_.Click += new System.EventHandler(this.color_Click);
			// 
			// blue_
			// 
			this.blue_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.blue_.ForeColor = System.Drawing.Color.Blue;
			this.blue_.Location = new System.Drawing.Point(200, 216);
			this.blue_.Name = "blue_";
			this.blue_.Size = new System.Drawing.Size(56, 24);
			this.blue_.TabIndex = 5;
			this.blue_.Tag = "";
			this.blue_.Text = "あお";
			this.blue_.Click += new System.EventHandler(this.color_Click);
			// 
			// panel_
			// 
			this.panel_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel_.BackColor = System.Drawing.Color.White;
			this.panel_.Location = new System.Drawing.Point(8, 8);
			this.panel_.Name = "panel_";
			this.panel_.Size = new System.Drawing.Size(336, 192);
			this.panel_.TabIndex = 8;
			this.panel_.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel_MouseUp);
			this.panel_.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_MouseMove);
			this.panel_.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
			// 
			// ScribbleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(352, 245);
			this.Controls.Add(this.panel_);
			this.Controls.Add(this.blue_);
			this.Controls.Add(this.green_);
			this.Controls.Add(this.red_);
			this.Controls.Add(this.black_);
			this.Controls.Add(this.clear_);
			this.Name = "ScribbleForm";
			this.Text = "おえかき";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new ScribbleForm());
		}

		private void panel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Taking capture starts the stroke at the pressed point.
			panel_.Capture = true;
			point_ = new Point(e.X, e.Y);
		}

		private void panel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(panel_.Capture) 
			{
				Point p = new Point(e.X, e.Y);
				using (Graphics g = Graphics.FromHwnd(panel_.Handle))
				using (Pen pen = new Pen(color_))
					g.DrawLine(pen, point_, p);
				// Each segment starts where the previous one ended, so a stroke is a chain of
				// short lines.
				point_ = p;
			}
		}

		private void panel_MouseUp(object sender, MouseEventArgs e)
		{
			if(panel_.Capture) 
			{
				Point p = new Point(e.X, e.Y);
				using (Graphics g = Graphics.FromHwnd(panel_.Handle))
				using (Pen pen = new Pen(color_))
					g.DrawLine(pen, point_, p);
			}
			// Releasing capture ends the stroke, so later moves draw nothing until the next press.
			panel_.Capture = false;
		}

		private void clear_Click(object sender, System.EventArgs e)
		{
			// The repaint fills only the background, which wipes every stroke.
			panel_.Invalidate();
		}

		private void color_Click(object sender, System.EventArgs e)
		{
			// Only the four color buttons route here, and each Tag holds a Color.
			color_ = (Color)((RadioButton)sender).Tag;
		}
	}
}
