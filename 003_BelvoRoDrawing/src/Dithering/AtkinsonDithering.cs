/*
 * Offers Atkinson error-diffusion dithering by passing the bitmap and color count to
 * DitheringBase.Dither.
 */
using System.Drawing;
using System.Drawing.Imaging;


namespace BelvoRo.Drawing.Dithering
{
	public class AtkinsonDithering : DitheringBase
    {
        public static Bitmap Dither(Bitmap bmp, int colorCount)
		{
			return Dither(bmp, colorCount, ColorReductionAlgorithm.AtkinsonDithering);
		}
    }
}
