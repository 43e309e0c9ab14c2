/*
 * Draws a Windows Forms button as a filled colour swatch with a drop-down arrow and lets the user
 * choose a new colour. A click opens a colour dialog directly, or, when allowAuto is set, a small
 * menu offering "Automatic" or the dialog. Either choice updates CenterColor and isAuto and then
 * calls CustomChangeEvent. Setting CenterColor also refreshes a tooltip that shows the colour in
 * hex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SliderBarCore
{
	public class ColorButton : Button
	{
		Color centerColor;
		ToolTip tip = new ToolTip();

		public ColorButton()
		{
            this.tip.ShowAlways = true;
			MouseEnter += new EventHandler(OnMouseEnter);
			MouseLeave += new EventHandler(OnMouseLeave);
			MouseUp += new MouseEventHandler(OnMouseUp);
			Paint += new PaintEventHandler(ButtonPaint);
		}

		/// <summary>
		/// When set, a click lets the user pick the colour (or "Automatic" where allowAuto), sets
		/// CenterColor and isAuto, then calls this handler with the button as sender.
		/// </summary>
		public EventHandler CustomChangeEvent;
		public bool allowAuto = false;
		public bool isAuto = false;

		public ColorButton(EventHandler customChangeEvent) : this()
		{
			this.CustomChangeEvent = customChangeEvent;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// Without a handler the click does nothing more, so a button made with the
			// parameterless constructor only displays its colour.
			if (CustomChangeEvent == null)
				return;
			if (allowAuto)
			{
				ContextMenuStrip menu = new ContextMenuStrip();
				menu.Items.Add("Automatic", null, new EventHandler(menuAuto_Click));
				menu.Items.Add("Choose colour...", null, new EventHandler(menuChoose_Click));
				// The menu opens just below the button's bottom-left corner.
				menu.Show(this, 0, this.Height);
			}
			else
			{
				pickColour();
			}
		}

		private void menuAuto_Click(object sender, EventArgs e)
		{
			// Choosing Automatic changes only the flag; CenterColor keeps its last value.
			isAuto = true;
			CustomChangeEvent(this, EventArgs.Empty);
		}

		private void menuChoose_Click(object sender, EventArgs e)
		{
			pickColour();
		}

		private void pickColour()
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = centerColor;
			// Custom colours are read from and written back to global.customColours, so every
			// ColorButton's dialog shares one custom palette.
			dlg.CustomColors = global.customColours;
			// Cancelling the dialog leaves the colour and isAuto unchanged and does not call the
			// handler.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				global.customColours = dlg.CustomColors;
				CenterColor = dlg.Color;
				isAuto = false;
				CustomChangeEvent(this, EventArgs.Empty);
			}
		}

		public Color CenterColor
		{
			get { return centerColor; }
			set 
			{
				centerColor = value;
				setTooltip();
			}
		}

		/// <summary>
		/// Each mouse change forces a repaint so the swatch is drawn again over the base button's
		/// new visual state.
		/// </summary>
		private void OnMouseEnter(object sender, EventArgs e)   { this.Invalidate(); }
		private void OnMouseLeave(object sender, EventArgs e)   { this.Invalidate(); }
		private void OnMouseUp(object sender, MouseEventArgs e) { Invalidate(); }



		#region intToHex
		private static string intToHex( int i)
		{
			// The colour channels passed in are 0–255, and X2 pads to two uppercase digits, so 10
			// becomes "0A".
			UInt32 val = Convert.ToUInt32(i);
			string hs = String.Format("{0:X2}",val);
			return hs;
		}
		#endregion

		public void setTooltip()
		{
			// The tooltip is RRGGBB with alpha ignored, e.g. R=255, G=128, B=0 gives "FF8000".
			string s = "";
			s += intToHex(CenterColor.R);
			s += intToHex(CenterColor.G);
			s += intToHex(CenterColor.B);
			this.tip.SetToolTip(this, s);
		}

		private void ButtonPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rr = this.ClientRectangle;
			// The swatch is inset 4 px, and 15 px on the right are kept for the arrow. For a 75×23
			// client area the swatch is (4, 4, 55, 14).
			byte spacer = 4, ddWidth = 15;

			/*** draw color rectangle ***/
			Rectangle r = new Rectangle(rr.Left + spacer, rr.Top + spacer, rr.Width - spacer - ddWidth - 1, rr.Height - spacer * 2 - 1);
			SolidBrush sB = new SolidBrush(centerColor);
			g.FillRectangle(sB, r);

			/*** frame rectangle ***/
			Color c = (Enabled) ? Color.Black : Color.Gray;
			Pen p = new Pen(c);
			g.DrawRectangle(p, r);

			/*** down arrow symbol inside button ***/
			Point	p1 = new Point(rr.Width - 9, rr.Height / 2 - 1), 
				p2 = new Point(rr.Width - 5, rr.Height / 2 - 1);
			g.DrawLine(p, p1, p2);

			p1 = new Point(rr.Width - 8, rr.Height / 2);
			p2 = new Point(rr.Width - 6, rr.Height / 2);
			g.DrawLine(p, p1, p2);

			p1 = new Point(rr.Width - 7, rr.Height / 2);
			p2 = new Point(rr.Width - 7, rr.Height / 2 + 1);
			g.DrawLine(p, p1, p2);

			/*** embossed line located left from down arrow symbol inside button ***/
			p = new Pen(SystemColors.ControlDark);
			p1 = new Point(rr.Width - 11 - 1, 4);
			p2 = new Point(rr.Width - 11 - 1, rr.Height - 5);
			g.DrawLine(p, p1, p2);

			p = new Pen(SystemColors.ControlLightLight);
			p1 = new Point(rr.Width - 11, 4);
			p2 = new Point(rr.Width - 11, rr.Height - 5);
			g.DrawLine(p, p1, p2);
		}
	}
}
