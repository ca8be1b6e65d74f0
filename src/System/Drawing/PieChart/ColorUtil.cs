namespace System.Drawing.PieChart
{
	/// <summary>
	/// Implements methods for color manipulation.
	/// </summary>
	public struct ColorUtil
	{
		/// <summary>
		/// Brightness enhancement factor to use for lighter colors (calls CreateColorWithCorrectedLightness(Color color, float correctionFactor)).
		/// </summary>
		public static readonly float BrightnessEnhancementFactor1 = +0.3F;

		/// <summary>
		/// Brightness enhancement factor to use for darker color (calls CreateColorWithCorrectedLightness(Color color, float correctionFactor)).
		/// </summary>
		public static readonly float BrightnessEnhancementFactor2 = +0.5F;

		/// <summary>
		/// Creates a new Color with correctionFactor applied to the R, G, and B values of the specified color.
		/// Is a factor between -1 and 1 depending on whether you want to brighten or darken the color.
		/// For example, a value of .5 will produce a color with an RGB value
		/// halfway between color's RGB and white.
		/// </summary>
		/// <param name="color">Color to transform.</param>
		/// <param name="correctionFactor">Lightness correction factor.</param>
		/// <returns></returns>
		public static Color CreateColorWithCorrectedLightness( Color color, float correctionFactor)
		{
			if (correctionFactor == 0.0F)
			{
				return color;
			}

			float adjustedRed = color.R;
			float adjustedGreen = color.G;
			float adjustedBlue = color.B;
			
			if (correctionFactor < 0.0F)
			{
				// A negative factor scales toward black: -0.25 keeps 75% of each channel, so R 200
				// becomes 150.
				correctionFactor = 1.0F + correctionFactor;
				adjustedRed *= correctionFactor;
				adjustedGreen *= correctionFactor;
				adjustedBlue *= correctionFactor;
			}
			else
			{
				// A positive factor moves toward white by that fraction of the gap: 0.5 with R 100
				// gives (255-100)*0.5+100 = 177.5, truncated to 177.
				adjustedRed = ((byte.MaxValue - adjustedRed) * correctionFactor) + adjustedRed;
				adjustedGreen = ((byte.MaxValue - adjustedGreen) * correctionFactor) + adjustedGreen;
				adjustedBlue = ((byte.MaxValue - adjustedBlue) * correctionFactor) + adjustedBlue;
			}

			// Alpha is kept and the casts truncate. A factor outside -1..1 puts channels outside
			// 0..255, and FromArgb then throws.
			return Color.FromArgb((int) color.A, (int) adjustedRed, (int) adjustedGreen, (int) adjustedBlue);
		}
	}
}
