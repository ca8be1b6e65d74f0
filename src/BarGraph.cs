using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WebHistorian
{
	/// <summary>
	/// Draws bars grouped under x-axis labels into a PNG; labels with no bars are gathered into one
	/// caption placed before the next label that has bars.
	/// </summary>
	public class BarGraph
	{
		#region Constants
		int graphHeight = 0;
		int barWidth = 0;
		int barSpaceWidth = 0;
		int itemsHeight = 25;
		int shiftBarLabelX = 0;
		ArrayList bars = null;
		ArrayList xAxisLabels = null;
		#endregion

		#region Constructors
		public BarGraph(int height, int bw, int bsw, int shiftX)
		{
			graphHeight = height;
			barWidth = bw;
			barSpaceWidth = bsw;
			shiftBarLabelX = shiftX;
			bars = new ArrayList();
			xAxisLabels = new ArrayList();
		}
		#endregion

		#region Public methods
		public string GetXAxisLabel(int index)
		{
			if (index >= xAxisLabels.Count)
				return null;

			return (string)xAxisLabels[index];
		}

		public int GetBarCount()
		{
			return bars.Count;
		}

		public int BarIndexOf(int value)
		{
			for (int i = 0; i < bars.Count; i++)
			{
				if (((Bar)bars[i]).value == value)
					return i;
			}

			return -1;
		}

		public void AddBar(string label, int value, string xLabel)
		{
			Bar b = new Bar();
			b.label = label;
			b.width = barWidth;
			b.value = value;
			b.xAxisLabel = xLabel;
			bars.Add(b);
		}

		public void SetBarValue(int index, int value)
		{
			if (index >= bars.Count)
				return;

			((Bar)bars[index]).value = value;
		}

		public void SetBarLabel(int index, string label)
		{
			if (index >= bars.Count)
				return;

			((Bar)bars[index]).label = label;
		}

		public void SetBarColor(int index, System.Drawing.Color c)
		{
			if (index >= bars.Count)
				return;

			((Bar)bars[index]).color = c;
		}

		public string GetBarLabel(int index)
		{
			if (index >= bars.Count)
				throw new Exception("GetBarLabel():  ");

			return ((Bar)bars[index]).label;
		}

		public Bar[] GetBarsByLabel(string label)
		{
			Bar[] all = (Bar[])bars.ToArray(typeof(Bar));
			ArrayList r = new ArrayList();
			foreach (Bar b in all)
			{
				if (b.xAxisLabel != label)
					continue;

				r.Add(b);
			}

			return (Bar[])r.ToArray(typeof(Bar));
		}

		/// <summary>
		/// Must walk the labels exactly as GenerateBarGraph does, or the bitmap will be too narrow
		/// or too wide for what is drawn.
		/// </summary>
		public int GetCalculatedGraphWidth()
		{
			int graphWidth = 10;
			string[] all = (string[])xAxisLabels.ToArray(typeof(string));
			int barloc = 0;
			List<string> nonEmptyBars = new List<string>();
			// If the bar is not associated with bar graph bar, like a Abbr or Desc it doesn't count
			// when calculating the next bar's X location.
			foreach (string xal in all)
			{
				Bar[] a = GetBarsByLabel(xal);
				if (a.Length == 0)
				{
					// This is a bar we will use for Desc.
					if (barloc == 0)
					{
						barloc = graphWidth;
					}
					nonEmptyBars.Add(xal);
					continue;
				}
				else
				{
					// This is the first real bar after a Desc.
					if (barloc != 0)
					{
						string[] xals = nonEmptyBars.ToArray();
						int width = 125;
						// A lone caption gets 75 pixels; a run of two or more is shown as
						// "first-last" and gets 125.
						if (xals.Length == 1)
						{
							width = 75;
						}
						// Width restarts from where the caption began, so caption labels add no
						// bar width of their own.
						graphWidth = barloc + width;
						barloc = 0;
						nonEmptyBars.Clear();
					}
				}
				foreach (Bar b in a)
				{
					graphWidth += b.width + barSpaceWidth;
				}
			}

			return graphWidth;
		}

		public void AddXAxisLabel(string label)
		{
			xAxisLabels.Add(label);
		}

		public MemoryStream GenerateBarGraph()
		{
			int maxValue = 0;
			const int shiftText = 0;
			int graphWidth = GetCalculatedGraphWidth();
			// The extra 25 plus itemsHeight leaves room under the bars for the axis labels.
			int graphTotalHeight = graphHeight + 25 + itemsHeight;
			Bitmap bitmap = new Bitmap(graphWidth, graphTotalHeight);
			Graphics g = Graphics.FromImage(bitmap);
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			// maxValue stays 0 when every bar is zero or negative; the bars are then drawn with no
			// height.
			foreach (Bar b in (Bar[])bars.ToArray(typeof(Bar)))
			{
				if (b.value > maxValue)
				{
					maxValue = b.value;
				}
			}

			// sampledx is the running x position of the next bar; the width calculation starts
			// from the same 10.
			int sampledx = shiftText + 10;
			Font fontA = new Font("Arial", 8, FontStyle.Bold, GraphicsUnit.Point);
			Font fontB = new Font("Arial", 8, FontStyle.Regular, GraphicsUnit.Point);

			SolidBrush stringBrush = new SolidBrush(Color.Black);
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Near;

			RectangleF rect;
			string[] all = (string[])xAxisLabels.ToArray(typeof(string));
			int barloc = 0;
			ArrayList nonEmptyBars = new ArrayList();
			// If the bar is not associated with bar graph bar, like a Abbr or Desc it doesn't count
			// when calculating the next bar's X location.
			foreach (string xal in all)
			{
				Bar[] a = GetBarsByLabel(xal);
				if (a.Length == 0)
				{
					// This is a bar we will use for Desc.
					if (barloc == 0)
					{
						barloc = sampledx;
					}
					nonEmptyBars.Add(xal);
					continue;
				}
				else
				{
					// This is the first real bar after a Desc.
					// It determines Descs width and where the bar will start.
					if (barloc != 0)
					{
						string[] xals = (string[])nonEmptyBars.ToArray(typeof(string));
						string xalabel = "";
						int width = 125;
						if (xals.Length == 1)
						{
							//  only one entry so we cal make the width less
							xalabel = xals[0];
							width = 75;
						}
						else
						{
							xalabel = xals[0] + "-" + xals[xals.Length - 1];
						}
						rect = new RectangleF(barloc, graphHeight, width, 50);
						g.DrawString(xalabel, fontA, Brushes.Black, rect, strFormat);
						SolidBrush r = new SolidBrush(Color.Gray);
						g.FillRectangle(r, sampledx, graphHeight - 10, 5, 10);
						r.Dispose();
						nonEmptyBars.Clear();
						sampledx = barloc + width;
						barloc = 0;
					}
				}

				rect = new RectangleF(sampledx, graphHeight, 75, 50);
				g.DrawString(xal, fontA, Brushes.Black, rect, strFormat);
				foreach (Bar b in a)
				{
					SolidBrush r = new SolidBrush(b.color);
					// The value is scaled to a percentage first, so a bar at maxValue is
					// graphHeight tall; e.g. value 30, max 60, height 200 gives 50 * 200 / 100 =
					// 100.
					int calced = maxValue > 0 ? (int)((b.value * 100) / maxValue) * graphHeight / 100 : 0;
					// Bars near 500 pixels are lowered by 25 so the label drawn itemsHeight above
					// them stays inside the image.
					if (calced > 500 || 500 - calced <= 35)
						calced -= 25;  // cuts off at around 500, so shift this thing up.
					g.FillRectangle(r, sampledx, graphHeight - calced, b.width, calced);
					g.DrawString(b.label, fontB, stringBrush, sampledx + shiftBarLabelX, graphHeight - calced - itemsHeight, strFormat);
					sampledx += b.width + barSpaceWidth;
					r.Dispose();
				}
			}

			// The caller owns the returned stream; its position is left at the end after Save.
			MemoryStream memStream = new MemoryStream();
			bitmap.Save(memStream, ImageFormat.Png);

			g.Dispose();
			bitmap.Dispose();
			stringBrush.Dispose();
			strFormat.Dispose();
			fontA.Dispose();
			fontB.Dispose();
			return memStream;
		}
		#endregion
	}
}
