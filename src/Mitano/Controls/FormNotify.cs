/*
 * A borderless, topmost notice window slides up from the bottom right of the primary screen's
 * working area, can wait a given time, and then fades out. A static list of open notices, guarded
 * by one lock, places each new notice above those already shown; closing a notice removes it from
 * the list. A single WinForms timer runs the phases in turn by swapping its Tick handler: slide
 * in, wait, then fade. WndProc keeps the bottom edge fixed while the top moves. The subclass
 * builds its text from an XML element and opens a web link when clicked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Mitano.Controls {
	public class FormNotify : Form {
		/// <summary>
		/// Shared by Show and FormClosing so that placing a notice and removing one never overlap
		/// on the showing list.
		/// </summary>
		static object lockShowing = new object();

		struct MinMaxInfo {
			public POINT ptReserved;
			public POINT ptMaxSize;
			public POINT ptMaxPosition;
			public POINT ptMinTrackSize;
			public POINT ptMaxTrackSize;
		}

		struct POINT {
			public int x;
			public int y;
		}

		struct WindowPos {
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int width;
			public int height;
			public uint flags;
		}

		const int WM_WINDOWPOSCHANGING = 0x46;
		const int WM_GETMINMAXINFO = 0x24;

		System.Windows.Forms.Timer timer;
		/// <summary>
		/// startTop is the bottom edge the notice grows up from, and finalTop is its top once fully
		/// shown; for example, a startTop of 1040 and a height of 100 give a finalTop of 940.
		/// </summary>
		internal int duration, startTop, finalTop, finalHeight;
		bool closing;
		/// <summary>
		/// Created by the first constructor and shared by every notice.
		/// </summary>
		static List<FormNotify> showing;
		System.ComponentModel.IContainer components;
		Panel panel1;
		PictureBox pictureBox1;
		ImageList imageList1;
		TextBox textBox1;
		protected override void Dispose(bool disposing) { if(disposing && components != null) components.Dispose(); base.Dispose(disposing); }
		/**************************************************************************/
		public FormNotify() {
			InitializeComponent();
			if(showing == null) showing = new List<FormNotify>();
		}
		/**************************************************************************/
		protected override void WndProc(ref Message m) {
			if(m.Msg == WM_WINDOWPOSCHANGING) {
				WindowPos wp = (WindowPos)m.GetLParam(typeof(WindowPos));
				// Derives the height from the new top so the bottom stays at startTop; for
				// example, a y of 1000 with a startTop of 1040 gives a height of 40, so each
				// 2-pixel move up also grows the window by 2.
				wp.height = startTop - wp.y;
				System.Runtime.InteropServices.Marshal.StructureToPtr(wp, m.LParam, true);
			}

			base.WndProc(ref m);

			// The minimum track size is set after the default handling has filled in the
			// structure, so MinimumSize wins.
			if(m.Msg == WM_GETMINMAXINFO) {
				MinMaxInfo mmi = (MinMaxInfo)m.GetLParam(typeof(MinMaxInfo));
				mmi.ptMinTrackSize.x = this.MinimumSize.Width;
				mmi.ptMinTrackSize.y = this.MinimumSize.Height;
				System.Runtime.InteropServices.Marshal.StructureToPtr(mmi, m.LParam, true);
			}
		}
		/**************************************************************************/
		public void Show(string Message, int Duration) {
			lock(lockShowing) {
				this.TopMost = true;
				startTop = Screen.PrimaryScreen.WorkingArea.Bottom;
				// Moves the start 5 pixels above any notice whose final top is at or above the
				// current start; with a working area bottom of 1040 and one notice topping out at
				// 940, the new notice starts at 935.
				foreach(FormNotify fn in showing)
					if(fn.finalTop <= startTop)
						startTop = fn.finalTop - 5;

				this.Top = startTop;
				showing.Add(this);

				// Uses the designer height before the height is cleared below, so the fully shown
				// size is kept for the end of the slide.
				finalTop = this.Top - this.Height;
				finalHeight = this.Height;
				closing = false;

				textBox1.Text = Message;
				pictureBox1.Image = imageList1.Images[0];
				duration = Duration;

				timer = new System.Windows.Forms.Timer();
				timer.Interval = 10;
				timer.Tick += new EventHandler(timer_TickSlideIn);
				this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width;
				// Mono cannot lay out a window of no height (its docked panel comes out 65534 high
				// and every paint fails), so there the note slides in at its full height.
				if(Type.GetType("Mono.Runtime") == null) this.Height = 0;
				timer.Start();
				base.Show();
			}
		}
		/**************************************************************************/
		void timer_TickSlideIn(object sender, EventArgs e) {
			// At 2 pixels every 10 ms, a 100-pixel notice needs 50 ticks to reach finalTop.
			this.Top -= 2;
			this.Height += 2;
			if(this.Top <= finalTop) {
				this.Top = finalTop;
				this.Height = finalHeight;
				timer.Stop();
				timer.Tick -= new EventHandler(timer_TickSlideIn);
				// Duration is in seconds; zero or less stops the timer here, so the notice stays
				// until it is closed by a click.
				if(duration > 0) {
					timer.Interval = duration * 1000;
					timer.Tick += new EventHandler(timer_TickWait);
					timer.Start();
				}
			}
		}
		/**************************************************************************/
		void timer_TickWait(object sender, EventArgs e) {
			// Keeps the timer running but switches it to 50 ms fade ticks after a single wait
			// interval.
			if(closing) return;
			timer.Tick -= new EventHandler(timer_TickWait);
			timer.Interval = 50;
			timer.Tick += new EventHandler(timer_TickFade);
		}
		/**************************************************************************/
		void timer_TickFade(object sender, EventArgs e) {
			if(closing) return;

			// Hovering restores full opacity, so the fade starts over once the cursor leaves; each
			// step of 0.05 makes about 20 ticks, roughly one second.
			if(this.Bounds.Contains(Cursor.Position)) {
				this.Opacity = 1;
			} else {
				if(this.Opacity <= 0) {
					timer.Stop();
					this.Close();
					return;
				}

				this.Opacity -= 0.05;
			}
		}
		/**************************************************************************/
		private void pictureBox1_MouseEnter(object sender, EventArgs e) {
			// Index 1 is the hover image and index 0 the normal one, matching the order the images
			// are added.
			if(!closing) pictureBox1.Image = imageList1.Images[1];
		}
		/**************************************************************************/
		private void pictureBox1_MouseLeave(object sender, EventArgs e) {
			if(!closing) pictureBox1.Image = imageList1.Images[0];
		}
		/**************************************************************************/
		private void pictureBox1_Click(object sender, EventArgs e) {
			// Setting this first makes any pending wait or fade tick return without acting.
			closing = true;
			timer.Stop();
			this.Close();
		}
		/**************************************************************************/
		void handleClick(object sender, EventArgs e) {
			// Passes clicks on the panel and text box on as the form's own Click, which subclasses
			// can handle.
			OnClick(e);
		}
		/**************************************************************************/
		private void FormNotify_FormClosing(object sender, FormClosingEventArgs e) {
			// Once removed, later notices no longer stack above this one.
			lock(lockShowing) showing.Remove(this);
		}
		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNotify));
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.BackColor = System.Drawing.SystemColors.Info;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(260, 100);
			this.panel1.TabIndex = 0;
			this.panel1.Click += new System.EventHandler(this.handleClick);
			//
			// pictureBox1
			//
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox1.Location = new System.Drawing.Point(230, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
			//
			// imageList1
			//
			this.imageList1.TransparentColor = Color.Transparent;
			string hex = "42 4D 9E 02 00 00 00 00 00 00 36 00 00 00 28 00 00 00 0E 00 00 00 0E 00 00 00 01 00 18 00 00 00 00 00 68 02 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC D7 EA EE D7 EA EE FE FC FC FE FC FC FE FC FC FE FC FC D7 EA EE D7 EA EE FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC 32 27 22 7C 62 56 DC DB D9 FE FC FC FE FC FC DC DB D9 7C 62 56 32 27 22 FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC B0 BE C2 31 27 22 7A 61 56 DC DB D9 DC DB D9 7A 61 56 31 27 22 B0 BE C2 FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC B0 BF C2 30 26 22 77 5F 55 77 5F 55 30 26 22 B0 BF C2 FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC DB DB D9 74 5E 54 74 5E 54 DB DB D9 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC DA DA D9 71 5D 53 2D 25 21 2D 25 21 71 5D 53 DA DA D9 FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC DA DA D9 6F 5B 53 2C 24 21 B0 BF C2 B0 BF C2 2C 24 21 6F 5B 53 DA DA D9 FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC 1B 17 15 1B 17 15 B1 BF C2 FE FC FC FE FC FC B0 BF C2 1B 17 15 1B 17 15 FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC FE FC FC 00 00 ";
			byte[] buffer = StringToByteArray(hex);

			string hex2 = "42 4D 9E 02 00 00 00 00 00 00 36 00 00 00 28 00 00 00 0E 00 00 00 0E 00 00 00 01 00 18 00 00 00 00 00 68 02 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 B5 C5 D6 76 7B AE 39 33 86 39 33 86 39 33 86 39 33 86 39 32 86 39 33 86 39 33 86 39 32 86 39 33 86 39 33 86 76 7B AE B4 C5 D7 00 00 78 7D B1 6A 68 C9 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 8A 8A F4 6A 68 C9 78 7D B1 00 00 3D 38 8B 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 57 57 E0 3D 38 8B 00 00 40 3A 8E 4E 4E DC 3C 3C B6 30 30 9C 30 30 9C 3C 3C B6 4E 4E DC 4E 4E DC 3C 3C B6 30 30 9C 30 30 9C 3C 3C B6 4E 4E DC 40 3A 8E 00 00 42 3D 92 46 46 D9 2B 2B 9A FF FF FF FF FF FF 55 55 AE 36 36 B4 36 36 B4 55 55 AE FF FF FF FF FF FF 2B 2B 9A 46 46 D9 42 3D 92 00 00 45 3F 96 40 40 D6 31 31 B2 52 52 AD FF FF FF FF FF FF 52 52 AD 52 52 AD FF FF FF FF FF FF 52 52 AD 31 31 B2 40 40 D6 45 3F 96 00 00 48 42 9B 3E 3E D6 3E 3E D6 30 30 B2 51 51 AD FF FF FF FF FF FF FF FF FF FF FF FF 51 51 AD 30 30 B2 3E 3E D6 3E 3E D6 48 42 9B 00 00 4B 45 9E 3E 3E D6 3E 3E D6 3E 3E D6 30 30 B2 51 51 AD FF FF FF FF FF FF 51 51 AD 30 30 B2 3E 3E D6 3E 3E D6 3E 3E D6 4B 45 9E 00 00 4E 47 A2 84 84 F7 84 84 F7 66 66 CB 74 74 BD FF FF FF FF FF FF FF FF FF FF FF FF 74 74 BD 66 66 CB 84 84 F7 84 84 F7 4E 47 A2 00 00 50 4A A6 93 93 FA 71 71 CE 7B 7B BF FF FF FF FF FF FF 7B 7B BF 7B 7B BF FF FF FF FF FF FF 7B 7B BF 71 71 CE 93 93 FA 50 4A A6 00 00 53 4C A9 A1 A1 FC 62 62 B0 FF FF FF FF FF FF 81 81 C0 7C 7C CF 7C 7C CF 81 81 C0 FF FF FF FF FF FF 62 62 B0 A1 A1 FC 53 4C A9 00 00 54 4E AC A8 A8 FE 82 82 D1 67 67 B1 67 67 B1 82 82 D1 A8 A8 FE A8 A8 FE 82 82 D1 67 67 B1 67 67 B1 82 82 D1 A8 A8 FE 54 4E AC 00 00 8A 8F C8 8A 87 DE AD AD FF AD AD FF AD AD FF AD AD FF AD AD FF AD AD FF AD AD FF AD AD FF AD AD FF AD AD FF 8A 87 DE 89 8E C8 00 00 C2 CE E3 8C 8F C9 59 51 B0 59 51 B0 59 51 B0 59 51 B0 59 51 B0 59 51 B0 59 51 B0 59 51 B0 59 51 B0 59 51 B0 8C 8F C9 C0 CE E2 00 00 ";
			byte[] buffer2 = StringToByteArray(hex2);

			this.imageList1.Images.Add(Image.FromStream(new MemoryStream(buffer)));
			this.imageList1.Images.Add(Image.FromStream(new MemoryStream(buffer2)));
			//
			// textBox1
			//
			this.textBox1.BackColor = System.Drawing.SystemColors.Info;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Cursor = System.Windows.Forms.Cursors.Default;
			this.textBox1.Location = new System.Drawing.Point(10, 40);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(236, 50);
			this.textBox1.TabIndex = 2;
			this.textBox1.TabStop = false;
			this.textBox1.Text = "This is the message";
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBox1.Click += new System.EventHandler(this.handleClick);
			//
			// FormNotify
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(260, 100);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNotify";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Notification";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormNotify_FormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		/**************************************************************************/
		public static byte[] StringToByteArray(string hex) {
			// Each byte takes three characters, two hex digits and a separator, so the string
			// needs a trailing separator: "42 4D " gives 2 bytes, but "42 4D" gives only 1.
			int NumberChars = hex.Length / 3;
			byte[] bytes = new byte[NumberChars];
			for(int i = 0; i < NumberChars; ++i)
				bytes[i] = Convert.ToByte(hex.Substring(i * 3, 2), 16);
			return bytes;
		}
	}
	/**************************************************************************/
	public class FormNotifyNewVersion : FormNotify {
		/// <summary>
		/// Link target taken from the element's Url attribute, opened on click.
		/// </summary>
		private string url;
		public FormNotifyNewVersion() { }
		public FormNotifyNewVersion(XmlElement Node) : this() {
			url = Node.GetAttribute("Url");
			this.Click += new EventHandler(FormNotifyNewVersion_Click);

			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.AppendFormat("Version {0} of {1}\r\nis now available on the internet.\r\n",
				Node.GetAttribute("Version"), Node.GetAttribute("Name"));
			if(!String.IsNullOrEmpty(url))
				str.AppendLine("Click here to go to the Mitano web site.");
			// A duration of 0 keeps the notice open until it is clicked.
			this.Show(str.ToString(), 0);
		}

		private void FormNotifyNewVersion_Click(object sender, EventArgs e) {
			this.Close();
			Uri uri;
			// Only absolute http or https addresses are passed to the shell to open.
			if(Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				Process.Start(url);
		}
	}
}
