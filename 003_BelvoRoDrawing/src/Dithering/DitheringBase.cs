/*
 * Reduces a bitmap to 2, 16 or 256 colors with ordered dithering or one of four error-diffusion
 * kernels, returning a new 1, 4 or 8 bpp indexed bitmap. For 4 and 8 bpp, the source is read as 24
 * bpp into a float buffer. Each channel is quantized in place to 2 or 6 levels while a diffusion
 * kernel pushes the error onto unvisited neighbours, and the result is cloned into the indexed
 * format. For 1 bpp, brightness is compared with 0.5 or a 4x4 threshold, bits are set in a packed
 * buffer, and rolling per-row arrays carry the error. Both paths scan rows in serpentine order,
 * with a mirrored kernel on right-to-left rows.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


namespace BelvoRo.Drawing.Dithering
{
	public class DitheringBase
	{
		/// <summary>
		/// Picks the per-sample routine that Dither installs: a threshold-matrix lookup for
		/// OrderedDithering, otherwise an error-diffusion kernel; each wrapper class passes one
		/// value.
		/// </summary>
		protected enum ColorReductionAlgorithm
		{
			/// <summary>Ordered dithering</summary>
			OrderedDithering,
			/// <summary>Floyd-Steinberg dithering algorithm</summary>
			FloydSteinbergDithering,
			/// <summary>Sierra Lite dithering algorithm</summary>
			SierraLiteDithering,
			/// <summary>Stucki dithering algorithm</summary>
			StuckiDithering,
			/// <summary>Atkinson dithering algorithm</summary>
			AtkinsonDithering
		}

		/// <summary>
		/// Convert 24 bpp bitmap to an indexed Bitmap.
		/// </summary>
		/// <param name="bmp">A 24-bit bitmap to be converted</param>
		/// <param name="colorCount">number of colors to be represented</param>
		/// <returns>A 1-bit, 4-bit or 8-bit indexed bitmap</returns>
		protected static Bitmap Dither(Bitmap bmp, int colorCount, ColorReductionAlgorithm colorReductionAlgorithm)
		{
			// bpp decides both the branch taken below and the indexed format of the result; counts
			// between thresholds round down, so 100 gives 16 colors at 4 bpp, and 10, 0 or a
			// negative count ends in the 1 bpp branch.
			int bpp = 0;

			PixelFormat pixelFormat = PixelFormat.Format24bppRgb;

			if (colorCount >= 256)
			{
				//256 <= colorCount --> bpp = 8
				colorCount = 256;
				bpp = 8;
				pixelFormat = PixelFormat.Format8bppIndexed;
			}
			else if (colorCount >= 16)
			{
				//16 <= colorCount < 256 --> bpp = 4
				colorCount = 16;
				bpp = 4;
				pixelFormat = PixelFormat.Format4bppIndexed;
			}
			else
			{
				//colorCount < 16 --> bpp = 1
				colorCount = 2;
				bpp = 1;
				pixelFormat = PixelFormat.Format1bppIndexed;
			}

			// Multi-bit output dithers each color channel of a 24 bpp working copy; the 1 bpp
			// branch dithers brightness straight into packed bits.
			if (bpp > 1)
			{
				int frequency;
				byte[] pixels;

				// Scratch image that receives the dithered channels; the using block disposes it,
				// so only a clone of it is returned.
				using (Bitmap newImage = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb))
				{
					BitmapData newImageData = null;
					try
					{
						//lock bitmap pixel data
						newImageData = newImage.LockBits(new Rectangle(0, 0, newImage.Width, newImage.Height), ImageLockMode.WriteOnly, newImage.PixelFormat);

						//get pixel data as byte array
						pixels = new byte[newImageData.Stride * newImageData.Height];

						// Bytes per source pixel: the source is read as 24 bpp, 3 channels per
						// pixel, whatever its own format.
						int pixelSize = Image.GetPixelFormatSize(PixelFormat.Format24bppRgb) / 8;
						int stride = 0;
						byte[] pixels2 = null;
						{
							BitmapData bmpData2 = null;
							try
							{
								//lock bitmap pixel data
								bmpData2 = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
								// This stride indexes both pixelsForCalc and the output array
								// pixels; the two match because both images are 24 bpp with the
								// same width, so their rows are padded alike.
								stride = bmpData2.Stride;

								pixels2 = new byte[bmpData2.Stride * bmpData2.Height];
								//get pixel data as byte array
								Marshal.Copy(bmpData2.Scan0, pixels2, 0, pixels2.Length);
							}
							finally
							{
								if (bmpData2 != null)
									bmp.UnlockBits(bmpData2);
							}
						}

						// Convert byte array to float array
						float[] pixelsForCalc = new float[pixels2.Length];
						for (int i = 0; i < pixelsForCalc.Length; i++)
						{
							pixelsForCalc[i] = pixels2[i];
						}

						// Only the float copy is read from here on, so dropping this reference
						// lets the byte copy be collected during the scan.
						pixels2 = null;

						//prepare COMPARISONS VALUES and EQUIVALENT COLORS values
						frequency = (bpp < 8 ? 2 : 6);

						//prepare comparison value
						float frequencyThreshold = (255f / frequency);

						//prepare equivalent color value
						float frequencyValue = (255f / (frequency - 1));

						// Quantizes the sample at offset pos + i in place and returns the signed
						// leftover error for the kernel to spread. Every kernel writes only to
						// pixels the serpentine scan has not reached, so each sample has all its
						// incoming shares before this runs.
						Func<long, int, float> calcFloyd = (pos, i) =>
						{
							float error = 0;

							float currentValue;
							float result_pixel;

							currentValue = pixelsForCalc[pos + i];

							// Out-of-range values come only from accumulated error; they are
							// clamped and the whole overshoot becomes the error, e.g. -10 gives 0
							// with error -10.
							if (currentValue <= 0)
							{
								error = currentValue;
								result_pixel = 0;
							}
							else if (255 <= currentValue)
							{
								error = currentValue - 255;
								result_pixel = 255;
							}
							else //(0<currentValue && currentValue<255)
							{
								// With 42.5-wide bands, 100 / 42.5 = 2.35 gives level 2, output
								// 102 and error -2; a value under 255 keeps the level within 0 to
								// frequency - 1.
								var level = (int)Math.Floor(currentValue / frequencyThreshold);
								// Example: 85 / 42.5 is exactly 2, so the level becomes 1, output
								// 51 and error 34.
								if ((currentValue % frequencyThreshold) == 0)
								{
									//ジャストなときは１つ前の値
									level--;
								}

								result_pixel = frequencyValue * level;
								error = currentValue - result_pixel;
							}

							pixelsForCalc[pos + i] = result_pixel;

							return error;
						};

						// Builds a 256-entry table from input byte to output level for one
						// threshold-matrix cell. Boundaries in map start at 510 x threshold /
						// division_ and rise by 255 / division_; outputs in a2 are multiples of
						// 255 / (division_ - 1), capped at 255. Example with division_ 2 and
						// threshold 1/17: map is 15, 142.5, 270 and a2 is 0, 255, 255, so inputs 0
						// to 15 give 0 and 16 upward give 255; with 16/17 the first boundary is
						// 240.
						Func<int, float, float[]> getConverterArray3_2 = (division_, threshold) =>
						{
							float[] map = new float[division_ + 1];

							{
								float v = (float)(255f / (float)division_ / 0.5f * threshold);

								map[0] = v;

								for (int i = 1; i < map.Length; i++)
								{
									map[i] = v + 255f / (float)division_ * (float)i;
								}
							}

							float range = 255f / (division_ - 1);

							float[] a2 = new float[division_ + 1];
							for (int i = 0; i < a2.Length; i++)
							{
								a2[i] = 255f <= (float)i * range ? 255f : (float)i * range;
							}

							float[] ret = new float[256];
							// j moves at most one step per input value, which suffices because
							// boundaries are at least 42.5 apart; the last boundary exceeds 255
							// for any positive threshold, so j stays inside a2.
							for (int i = 0, j = 0; i < ret.Length; i++)
							{
								if (map[j] < i)
								{
									j++;
								}
								ret[i] = a2[j];
							}

							return ret;
						};
						// One lookup table per matrix cell, indexed [row][column] like the matrix.
						Func<int, float[][], float[][][]> getConverterArray4 = (division_, ditherMatrix) =>
						{
							float[][][] map = new float[ditherMatrix.Length][][];

							for (int j = 0; j < ditherMatrix.Length; j++)
							{
								map[j] = new float[ditherMatrix[j].Length][];

								for (int k = 0; k < ditherMatrix[j].Length; k++)
								{
									map[j][k] = getConverterArray3_2(division_, ditherMatrix[j][k]);
								}
							}

							return map;
						};

						#region Arithmetic

						// Routine run per channel sample on left-to-right rows; every
						// ColorReductionAlgorithm value replaces this no-op below.
						Action<int, int, long, int> func = (x, y, pos, i) =>
						{
						};

						// Built only for ordered dithering; no other routine reads it.
						float[][][] convertMap = null;

						#region Ordered dithering

						Action<int, int, long, int> func_OrderedDithering = (x, y, pos, i) =>
						{
							// Ordered dithering diffuses no error, so the sample still holds its
							// source byte and rounding yields an exact table index; the cell is
							// chosen by y then x modulo 4, repeating the pattern every 4 pixels.
							pixelsForCalc[pos + i] =
								convertMap[y % convertMap.Length][x % convertMap[0].Length][
									(int)(byte)Math.Round(pixelsForCalc[pos + i])];
						};

						if (colorReductionAlgorithm == ColorReductionAlgorithm.OrderedDithering)
						{
							// Each of 1/17 to 16/17 occurs once, spreading thresholds evenly over
							// each 4 x 4 tile.
							convertMap = getConverterArray4(frequency, new float[][]{
								new []{ 1 / 17f, 13 / 17f, 4 / 17f, 16 / 17f},
								new []{  9 / 17f,  5 / 17f, 12 / 17f, 8 / 17f},
								new []{  3 / 17f, 15 / 17f, 2 / 17f, 14 / 17f},
								new []{ 11 / 17f,  7 / 17f, 10 / 17f, 6 / 17f}
							});

							func = func_OrderedDithering;
						}

						#endregion

						#region Floyd-Steinberg dithering

						// Forward kernel for left-to-right rows: 7/16 right, then 3/16, 5/16 and
						// 1/16 to below-left, below and below-right, 16/16 in all. The bounds
						// checks drop any share aimed outside the image.
						Action<int, int, long, int> func_FloydSteinbergDithering = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (x < bmp.Width - 1)
							{
								// Adding pixelSize moves one pixel along while i keeps the
								// channel; adding stride moves one row down.
								pixelsForCalc[pos + i + pixelSize] += error * 7 / 16f;
							}

							if (y < bmp.Height - 1)
							{
								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 3 / 16f;
								}

								pixelsForCalc[pos + i + stride] += error * 5 / 16f;

								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 1 / 16f;
								}
							}
						};

						// Mirror for right-to-left rows: 7/16 goes left and the 3/16 and 1/16 swap
						// sides, so error still lands only on unvisited pixels.
						Action<int, int, long, int> func_FloydSteinbergDithering2 = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (0 < x)
							{
								pixelsForCalc[pos + i - pixelSize] += error * 7 / 16f;
							}

							if (y < bmp.Height - 1)
							{
								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 3 / 16f;
								}

								pixelsForCalc[pos + i + stride] += error * 5 / 16f;

								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 1 / 16f;
								}
							}
						};

						#endregion

						#region Sierra Lite dithering

						// Sierra Lite: half the error goes right, a quarter each to below-left and
						// below.
						Action<int, int, long, int> func_SierraLiteDithering = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (x < bmp.Width - 1)
							{
								pixelsForCalc[pos + i + pixelSize] += error * 2 / 4f;
							}

							if (y < bmp.Height - 1)
							{
								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 1 / 4f;
								}

								pixelsForCalc[pos + i + stride] += error * 1 / 4f;
							}
						};

						Action<int, int, long, int> func_SierraLiteDithering2 = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (0 < x)
							{
								pixelsForCalc[pos + i - pixelSize] += error * 2 / 4f;
							}

							if (y < bmp.Height - 1)
							{
								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 1 / 4f;
								}

								pixelsForCalc[pos + i + stride] += error * 1 / 4f;
							}
						};

						#endregion

						#region Stucki dithering

						// Stucki spreads error over the next two pixels of the row and a
						// five-pixel span on each of the two rows below; weights 8+4, 2+4+8+4+2
						// and 1+2+4+2+1 total 42/42.
						Action<int, int, long, int> func_StuckiDithering = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (x < bmp.Width - 1)
							{
								pixelsForCalc[pos + i + pixelSize] += error * 8 / 42f;
							}

							if (x < bmp.Width - 2)
							{
								pixelsForCalc[pos + i + pixelSize * 2] += error * 4 / 42f;
							}

							if (y < bmp.Height - 1)
							{
								if (1 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize * 2] += error * 2 / 42f;
								}

								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 4 / 42f;
								}

								pixelsForCalc[pos + i + stride] += error * 8 / 42f;

								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 4 / 42f;
								}

								if (x < bmp.Width - 2)
								{
									pixelsForCalc[pos + i + stride + pixelSize * 2] += error * 2 / 42f;
								}
							}

							if (y < bmp.Height - 2)
							{
								if (1 < x)
								{
									pixelsForCalc[pos + i + stride * 2 - pixelSize * 2] += error * 1 / 42f;
								}

								if (0 < x)
								{
									pixelsForCalc[pos + i + stride * 2 - pixelSize] += error * 2 / 42f;
								}

								pixelsForCalc[pos + i + stride * 2] += error * 4 / 42f;

								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride * 2 + pixelSize] += error * 2 / 42f;
								}

								if (x < bmp.Width - 2)
								{
									pixelsForCalc[pos + i + stride * 2 + pixelSize * 2] += error * 1 / 42f;
								}
							}
						};

						// Mirror of Stucki; the same-row shares go to the two pixels on the left.
						Action<int, int, long, int> func_StuckiDithering2 = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (0 < x)
							{
								pixelsForCalc[pos + i - pixelSize] += error * 8 / 42f;
							}

							if (1 < x)
							{
								pixelsForCalc[pos + i - pixelSize * 2] += error * 4 / 42f;
							}

							if (y < bmp.Height - 1)
							{
								if (x < bmp.Width - 2)
								{
									pixelsForCalc[pos + i + stride + pixelSize * 2] += error * 2 / 42f;
								}

								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 4 / 42f;
								}

								pixelsForCalc[pos + i + stride] += error * 8 / 42f;

								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 4 / 42f;
								}

								if (1 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize * 2] += error * 2 / 42f;
								}
							}

							if (y < bmp.Height - 2)
							{
								if (x < bmp.Width - 2)
								{
									pixelsForCalc[pos + i + stride * 2 + pixelSize * 2] += error * 1 / 42f;
								}

								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride * 2 + pixelSize] += error * 2 / 42f;
								}

								pixelsForCalc[pos + i + stride * 2] += error * 4 / 42f;

								if (0 < x)
								{
									pixelsForCalc[pos + i + stride * 2 - pixelSize] += error * 2 / 42f;
								}

								if (1 < x)
								{
									pixelsForCalc[pos + i + stride * 2 - pixelSize * 2] += error * 1 / 42f;
								}
							}
						};

						#endregion

						#region Atkinson dithering

						// Atkinson gives 1/8 to each of six neighbours, so only 6/8 of the error
						// is passed on.
						Action<int, int, long, int> func_AtkinsonDithering = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (x < bmp.Width - 1)
							{
								pixelsForCalc[pos + i + pixelSize] += error * 1 / 8f;
							}

							if (x < bmp.Width - 2)
							{
								pixelsForCalc[pos + i + pixelSize * 2] += error * 1 / 8f;
							}

							if (y < bmp.Height - 1)
							{
								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 1 / 8f;
								}

								pixelsForCalc[pos + i + stride] += error * 1 / 8f;

								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 1 / 8f;
								}
							}

							if (y < bmp.Height - 2)
							{
								pixelsForCalc[pos + i + stride * 2] += error * 1 / 8f;
							}
						};

						Action<int, int, long, int> func_AtkinsonDithering2 = (x, y, pos, i) =>
						{
							float error = calcFloyd(pos, i);

							if (0 < x)
							{
								pixelsForCalc[pos + i - pixelSize] += error * 1 / 8f;
							}

							if (1 < x)
							{
								pixelsForCalc[pos + i - pixelSize * 2] += error * 1 / 8f;
							}

							if (y < bmp.Height - 1)
							{
								if (x < bmp.Width - 1)
								{
									pixelsForCalc[pos + i + stride + pixelSize] += error * 1 / 8f;
								}

								pixelsForCalc[pos + i + stride] += error * 1 / 8f;

								if (0 < x)
								{
									pixelsForCalc[pos + i + stride - pixelSize] += error * 1 / 8f;
								}
							}

							if (y < bmp.Height - 2)
							{
								pixelsForCalc[pos + i + stride * 2] += error * 1 / 8f;
							}
						};

						#endregion

						// Installs the even-row kernel; OrderedDithering was installed above and
						// matches none of these branches.
						if (colorReductionAlgorithm == ColorReductionAlgorithm.FloydSteinbergDithering)
						{
							func = func_FloydSteinbergDithering;
						}
						else if (colorReductionAlgorithm == ColorReductionAlgorithm.SierraLiteDithering)
						{
							func = func_SierraLiteDithering;
						}
						else if (colorReductionAlgorithm == ColorReductionAlgorithm.StuckiDithering)
						{
							func = func_StuckiDithering;
						}
						else if (colorReductionAlgorithm == ColorReductionAlgorithm.AtkinsonDithering)
						{
							func = func_AtkinsonDithering;
						}

						// func2 serves right-to-left rows; starting it as func keeps ordered
						// dithering on one routine both ways, while each diffusion kernel gets its
						// mirror.
						Action<int, int, long, int> func2 = func;
						if (colorReductionAlgorithm == ColorReductionAlgorithm.FloydSteinbergDithering)
						{
							func2 = func_FloydSteinbergDithering2;
						}
						else if (colorReductionAlgorithm == ColorReductionAlgorithm.SierraLiteDithering)
						{
							func2 = func_SierraLiteDithering2;
						}
						else if (colorReductionAlgorithm == ColorReductionAlgorithm.StuckiDithering)
						{
							func2 = func_StuckiDithering2;
						}
						else if (colorReductionAlgorithm == ColorReductionAlgorithm.AtkinsonDithering)
						{
							func2 = func_AtkinsonDithering2;
						}

						// Serpentine scan: even rows run left to right with func, odd rows right
						// to left with func2; each pixel's three channels (blue, green, red in
						// GDI+ 24 bpp memory) are handled independently.
						foreach (var y in Enumerable.Range(0, bmp.Height))
						{
							var xList = (y % 2 == 0) ?
								Enumerable.Range(0, bmp.Width) : Enumerable.Range(0, bmp.Width).Reverse();
							var f = (y % 2 == 0) ? func : func2;

							foreach (var x in xList)
							{
								// Offset of the pixel's first channel; row padding past Width x 3
								// bytes is never visited and receives no error, so it keeps its
								// copied source bytes.
								long pos = y * stride + x * pixelSize;

								foreach (var i in Enumerable.Range(0, 3))
								{
									f(x, y, pos, i);
								}
							}
						}

						#endregion

						// Every visited sample now holds a multiple of frequencyValue from 0 to
						// 255, so rounding only removes float noise before the byte cast.
						for (int i = 0; i < pixels.Length; i++)
						{
							pixels[i] = (byte)Math.Round(pixelsForCalc[i]);
						}
						Marshal.Copy(pixels, 0, newImageData.Scan0, pixels.Length);
					}
					finally
					{
						if (newImageData != null)
							newImage.UnlockBits(newImageData);
					}

					// Clone converts the 24 bpp levels into the indexed format chosen at the top
					// and returns a separate Bitmap, which outlives newImage and which the caller
					// must dispose.
					Bitmap result = newImage.Clone(new Rectangle(0, 0, bmp.Width, bmp.Height), pixelFormat);
					// Keeps the source DPI so the printed size does not change.
					// libgdiplus reports 0 dpi for some images; SetResolution(0, 0) would throw.
					if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
						result.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
					return result;
				}
			}
			else
			{
				//decrease colors
				using (Bitmap newImage = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format1bppIndexed))
				{
					BitmapData newImageData = null;

					try
					{
						//lock bitmap pixel data
						newImageData = newImage.LockBits(new Rectangle(0, 0, newImage.Width, newImage.Height), ImageLockMode.WriteOnly, newImage.PixelFormat);

						//get pixel data as byte array
						var pixels = new byte[newImageData.Stride * newImageData.Height];

						// Unlike the multi-bit branch, the source is locked in its own pixel
						// format, so bytesPerPixel2 and stride follow that format.
						int bytesPerPixel2 = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;
						int stride = 0;
						byte[] pixels2 = null;
						{
							BitmapData bmpData2 = null;
							try
							{
								//lock bitmap pixel data
								bmpData2 = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
								stride = bmpData2.Stride;

								pixels2 = new byte[bmpData2.Stride * bmpData2.Height];
								//get pixel data as byte array
								Marshal.Copy(bmpData2.Scan0, pixels2, 0, pixels2.Length);
							}
							finally
							{
								if (bmpData2 != null)
									bmp.UnlockBits(bmpData2);
							}
						}

						// Takes red, green and blue from offsets 2, 1 and 0 of the pixel in the
						// source's layout; a fourth byte, such as alpha in 32 bpp, is ignored.
						Func<int, int, Color> GetPixelColor = (x, y) =>
						{
							int pos2 = (y * stride) + x * bytesPerPixel2;
							return Color.FromArgb((int)pixels2[pos2 + 2], (int)pixels2[pos2 + 1], (int)pixels2[pos2 + 0]);
						};

						// Sets pixel x of row y to palette index 1, eight pixels per byte,
						// leftmost in the high bit: x = 10 is byte 1 with mask 32. Bits are only
						// ever set, so untouched pixels stay index 0 from the zeroed array.
						Action<int, int> setBoolToValue = (x, y) =>
						{
							long pos = (x >> 3) + (newImageData.Stride * y);
							pixels[pos] |= (byte)(128 >> (x & 7));
						};

						// errors[0] holds error carried into the current row, errors[1] (and
						// errors[2] for Stucki and Atkinson) the rows below; only diffusion
						// algorithms allocate it.
						float[][] thresholdMap = null;
						float[][] errors = null;

						#region Arithmetic

						// funcH runs after every row to roll the error arrays; it stays a no-op
						// for ordered dithering.
						Action<int, int> func = (x, y) =>
						{
						};
						Action<int, int> func2 = (x, y) =>
						{
						};
						Action funcH = () =>
						{
						};

						#region Ordered dithering

						Action<int, int> func_OrderedDithering = (x, y) =>
						{
							Color c = GetPixelColor(x, y);

							// GetBrightness gives HSL lightness from 0 to 1; at x = 0, y = 0 the
							// threshold is 1/17 and 0.5 turns the pixel on, at x = 0, y = 1 it is
							// 9/17 and 0.5 leaves it off.
							var value = c.GetBrightness();
							if (thresholdMap[x % 4][y % 4] <= value)
							{
								setBoolToValue(x, y);
							}
						};

						// Transpose of the multi-bit branch's matrix; indexed [x][y] here against
						// [y][x] there, each pixel gets the same threshold in both branches.
						thresholdMap = new float[][]{
							new []{ 1 / 17f, 9 / 17f, 3 / 17f, 11 / 17f},
							new []{ 13 / 17f,  5 / 17f, 15 / 17f,  7 / 17f},
							new []{  4 / 17f, 12 / 17f, 2 / 17f, 10 / 17f},
							new []{ 16 / 17f,  8 / 17f, 14 / 17f,  6 / 17f}
						};

						#endregion

						#region Floyd-Steinberg

						// Adds the carried error to brightness, turns the pixel on at 0.5 or more
						// and returns the remainder: 0.7 gives on with error -0.3, 0.3 gives off
						// with error 0.3.
						Func<int, int, float> funcCalc_FloydSteinberg = (x, y) =>
						{
							Color c = GetPixelColor(x, y);

							var value = c.GetBrightness() + errors[0][x];

							if (0.5f <= value)
							{
								setBoolToValue(x, y);
								value--;
							}

							return value;
						};

						Action<int, int> func_FloydSteinbergDithering = (x, y) =>
						{
							float error = funcCalc_FloydSteinberg(x, y);

							// At the last column x + 1 equals Width, the spare slot that makes
							// each array Width + 1 long; it is never read, so the share leaving
							// the right edge is dropped.
							errors[0][x + 1] += error * 7 / 16f;
							if (0 < x)
							{
								errors[1][x - 1] += error * 3 / 16f;
							}
							errors[1][x] += error * 5 / 16f;
							errors[1][x + 1] += error * 1 / 16f;
						};
						Action<int, int> func_FloydSteinbergDithering2 = (x, y) =>
						{
							float error = funcCalc_FloydSteinberg(x, y);

							if (0 < x)
							{
								errors[0][x - 1] += error * 7 / 16f;
							}
							// At x = Width - 1 this also lands in the spare slot; the left edge
							// relies on the 0 < x checks instead.
							errors[1][x + 1] += error * 3 / 16f;
							errors[1][x] += error * 5 / 16f;
							if (0 < x)
							{
								errors[1][x - 1] += error * 1 / 16f;
							}
						};

						// The next row's error becomes current and a zeroed array takes the next
						// row's place.
						Action func_FloydSteinbergDitheringH = () =>
						{
							errors[0] = errors[1];
							errors[1] = new float[errors[0].Length];
						};

						#endregion

						#region Sierra Lite

						Action<int, int> func_SierraLite = (x, y) =>
						{
							float error = funcCalc_FloydSteinberg(x, y);

							errors[0][x + 1] += error * 2 / 4f;
							if (0 < x)
							{
								errors[1][x - 1] += error * 1 / 4f;
							}
							errors[1][x] += error * 1 / 4f;
						};
						Action<int, int> func_SierraLite2 = (x, y) =>
						{
							float error = funcCalc_FloydSteinberg(x, y);

							if (0 < x)
							{
								errors[0][x - 1] += error * 2 / 4f;
							}
							errors[1][x + 1] += error * 1 / 4f;
							errors[1][x] += error * 1 / 4f;
						};

						Action func_SierraLiteH = () =>
						{
							errors[0] = errors[1];
							errors[1] = new float[errors[0].Length];
						};

						#endregion

						#region Stucki

						// Stucki repeats the threshold step inline; its writes reach x + 2, which
						// the Width + 2 arrays absorb at the right edge.
						Action<int, int> func_Stucki = (x, y) =>
						{
							Color c = GetPixelColor(x, y);

							var value = c.GetBrightness() + errors[0][x];

							if (0.5f <= value)
							{
								setBoolToValue(x, y);
								value--;
							}

							errors[0][x + 1] += value * 8 / 42f;
							errors[0][x + 2] += value * 4 / 42f;
							if (1 < x)
							{
								errors[1][x - 2] += value * 2 / 42f;
							}
							if (0 < x)
							{
								errors[1][x - 1] += value * 4 / 42f;
							}
							errors[1][x] += value * 8 / 42f;
							errors[1][x + 1] += value * 4 / 42f;
							errors[1][x + 2] += value * 2 / 42f;
							if (1 < x)
							{
								errors[2][x - 2] += value * 1 / 42f;
							}
							if (0 < x)
							{
								errors[2][x - 1] += value * 2 / 42f;
							}
							errors[2][x] += value * 4 / 42f;
							errors[2][x + 1] += value * 2 / 42f;
							errors[2][x + 2] += value * 1 / 42f;
						};

						Action<int, int> func_Stucki2 = (x, y) =>
						{
							Color c = GetPixelColor(x, y);

							var value = c.GetBrightness() + errors[0][x];

							if (0.5f <= value)
							{
								setBoolToValue(x, y);
								value--;
							}

							if (0 < x)
							{
								errors[0][x - 1] += value * 8 / 42f;
							}
							if (1 < x)
							{
								errors[0][x - 2] += value * 4 / 42f;
							}
							errors[1][x + 2] += value * 2 / 42f;
							errors[1][x + 1] += value * 4 / 42f;
							errors[1][x] += value * 8 / 42f;
							if (0 < x)
							{
								errors[1][x - 1] += value * 4 / 42f;
							}
							if (1 < x)
							{
								errors[1][x - 2] += value * 2 / 42f;
							}
							errors[2][x + 2] += value * 1 / 42f;
							errors[2][x + 1] += value * 2 / 42f;
							errors[2][x] += value * 4 / 42f;
							if (0 < x)
							{
								errors[2][x - 1] += value * 2 / 42f;
							}
							if (1 < x)
							{
								errors[2][x - 2] += value * 1 / 42f;
							}
						};

						// Rolls three rows: each moves up one and a zeroed array becomes the row
						// two below.
						Action func_StuckiH = () =>
						{
							errors[0] = errors[1];
							errors[1] = errors[2];
							errors[2] = new float[errors[0].Length];
						};

						#endregion

						#region Atkinson

						// Six shares of 1/8, so a quarter of each error is discarded.
						Action<int, int> func_Atkinson = (x, y) =>
						{
							float error = funcCalc_FloydSteinberg(x, y);

							errors[0][x + 1] += error * 1 / 8f;
							errors[0][x + 2] += error * 1 / 8f;
							if (0 < x)
							{
								errors[1][x - 1] += error * 1 / 8f;
							}
							errors[1][x] += error * 1 / 8f;
							errors[1][x + 1] += error * 1 / 8f;
							errors[2][x] += error * 1 / 8f;
						};

						Action<int, int> func_Atkinson2 = (x, y) =>
						{
							float error = funcCalc_FloydSteinberg(x, y);

							if (0 < x)
							{
								errors[0][x - 1] += error * 1 / 8f;
							}
							if (1 < x)
							{
								errors[0][x - 2] += error * 1 / 8f;
							}
							errors[1][x + 1] += error * 1 / 8f;
							errors[1][x] += error * 1 / 8f;
							if (0 < x)
							{
								errors[1][x - 1] += error * 1 / 8f;
							}
							errors[2][x] += error * 1 / 8f;
						};

						Action func_AtkinsonH = () =>
						{
							errors[0] = errors[1];
							errors[1] = errors[2];
							errors[2] = new float[errors[0].Length];
						};

						#endregion

						if (colorReductionAlgorithm == ColorReductionAlgorithm.OrderedDithering)
						{
							func = func_OrderedDithering;
							func2 = func_OrderedDithering;
						}

						else if (colorReductionAlgorithm == ColorReductionAlgorithm.FloydSteinbergDithering)
						{
							// Width + 1 leaves one spare slot for x + 1 writes at the right edge;
							// newImageData.Width equals bmp.Width.
							errors = new float[][]{
								new float[newImageData.Width + 1], new float[newImageData.Width + 1] };

							func = func_FloydSteinbergDithering;
							func2 = func_FloydSteinbergDithering2;
							funcH = func_FloydSteinbergDitheringH;
						}

						else if (colorReductionAlgorithm == ColorReductionAlgorithm.SierraLiteDithering)
						{
							errors = new float[][]{
								new float[newImageData.Width + 1], new float[newImageData.Width + 1] };

							func = func_SierraLite;
							func2 = func_SierraLite2;
							funcH = func_SierraLiteH;
						}

						else if (colorReductionAlgorithm == ColorReductionAlgorithm.StuckiDithering)
						{
							// Three rows of Width + 2 cover writes two rows down and two columns
							// right.
							errors = new float[][]{
								new float[newImageData.Width + 2], new float[newImageData.Width + 2], new float[newImageData.Width + 2] };

							func = func_Stucki;
							func2 = func_Stucki2;
							funcH = func_StuckiH;
						}

						else if (colorReductionAlgorithm == ColorReductionAlgorithm.AtkinsonDithering)
						{
							errors = new float[][]{
								new float[newImageData.Width + 2], new float[newImageData.Width + 2], new float[newImageData.Width + 2] };

							func = func_Atkinson;
							func2 = func_Atkinson2;
							funcH = func_AtkinsonH;
						}

						// Same serpentine order as the multi-bit branch; funcH rolls the error
						// rows after each row, whatever its direction.
						foreach (var y in Enumerable.Range(0, bmp.Height))
						{
							var xList = (y % 2 == 0) ?
								Enumerable.Range(0, bmp.Width) : Enumerable.Range(0, bmp.Width).Reverse();
							var f = (y % 2 == 0) ? func : func2;

							foreach (var x in xList)
							{
								f(x, y);
							}

							funcH();
						}

						#endregion

						Marshal.Copy(pixels, 0, newImageData.Scan0, pixels.Length);
					}
					finally
					{
						if (newImageData != null)
							newImage.UnlockBits(newImageData);
					}

					// Clone returns a separate Bitmap that stays valid after newImage is disposed;
					// the caller owns it.
					var result = (Bitmap)newImage.Clone();
					// Keeps the source resolution on the returned bitmap.
					// libgdiplus reports 0 dpi for some images; SetResolution(0, 0) would throw.
					if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
						result.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
					return result;
				}
			}
		}
	}
}
