namespace WebHistorian
{
	/// <summary>
	/// One bar of a BarGraph, drawn above its x-axis label.
	/// </summary>
	public class Bar
	{
		public string label;
		public int width;
		public int value;
		public string xAxisLabel;
		public System.Drawing.Color color;
	}
}
