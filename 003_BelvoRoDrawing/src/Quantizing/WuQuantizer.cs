using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace BelvoRo.Drawing.Quantizing
{
    /// <summary>
    /// Wu's colour quantizer. It builds a 32x32x32 histogram with cumulative moments, then
    /// repeatedly splits the box of highest variance. State is kept in fields, so one instance must
    /// not be used for two images at once.
    /// </summary>
    public class WuQuantizer
    {
        /// <summary> Maximum allowed color depth </summary>
        private const int MaxColors = 256;

        /// <summary>
        /// The index of the red component in weight and moment arrays
        /// </summary>
        private const int Red = 2;

        /// <summary>
        /// The index of the green component in weight and moment arrays
        /// </summary>
        private const int Green = 1;

        /// <summary>
        /// The index of the blue component in weight and moment arrays
        /// </summary>
        private const int Blue = 0;

        #region Fields

        /// <summary> Lookup array for weights </summary>
        private float[,,,] weights;

        /// <summary> Lookup array for red channel. </summary>
        private float[,,,] momentsRed;

        /// <summary> Lookup array for green channel. </summary>
        private float[,,,] momentsGreen;

        /// <summary> Lookup array for blue channel. </summary>
        private float[,,,] momentsBlue;

        /// <summary> Lookup array for momnets. </summary>
        private float[,,,] moments;

        /// <summary> The final tag array. </summary>
        private int[] tag;

        /// <summary> The best split score found by the last Maximize call. </summary>
        private float lastMax;

        /// <summary>
        /// A structure to hold the position of a specific color or voxel
        /// </summary>
        private struct Box
        {
            /// <summary> Left position </summary>
            public int R0;
            /// <summary> Right posoition </summary>
            public int R1;
            /// <summary> Upper positoin </summary>
            public int G0;
            /// <summary> Lower position </summary>
            public int G1;
            /// <summary> Front position </summary>
            public int B0;
            /// <summary> Rear position </summary>
            public int B1;

            /// <summary> Volume </summary>
            public float Vol;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the color map.
        /// </summary>
        /// <param name="colorCount">The color count.</param>
        /// <returns></returns>
        public Color[] BuildColorMap(Bitmap originalImage, int colorCount)
        {
            // Make sure the amount of colors is at most MaxColors
            if (MaxColors < colorCount)
            {
                // The palette is capped at 256 so that palette indices fit in a byte for the 8-bit
                // output.
                colorCount = MaxColors;
            }

            // Initialize the arrays
            weights = new float[33, 33, 33, 1];
            // Each axis has 33 entries: 32 bins from 5-bit channels plus a zero border at index 0.
            momentsRed = new float[33, 33, 33, 1];
            momentsGreen = new float[33, 33, 33, 1];
            momentsBlue = new float[33, 33, 33, 1];
            moments = new float[33, 33, 33, 1];
            // One entry per histogram cell, 33^3, indexed the way Mark computes it.
            tag = new int[35937];

            // Build the histogram and moment arrays
            BuildHistogram(originalImage);
            CalculateMoments();

            // Build the boxes
            return BuildColorMap(colorCount);
        }

        /// <summary>
        /// Builds the histogram.
        /// </summary>
        /// <param name="image">The image.</param>
        private void BuildHistogram(Bitmap image)
        {
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);
            try
            {
                int stride = data.Stride;

                IntPtr Scan0 = data.Scan0;

                // The copy includes row padding, so pixels are addressed by stride rather than by
                // width * 3.
                byte[] buffer = new byte[Math.Abs(stride) * image.Height];

                Marshal.Copy(Scan0, buffer, 0, buffer.Length);

                for (int i = 0; i < image.Height; ++i)
                {
                    for (int j = 0; j < image.Width; ++j)
                    {
                        int p = (i * stride) + (j * 3);
                        // LockBits with Format24bppRgb stores each pixel as blue, green, red, so
                        // the byte at p is the blue byte despite the variable name. Each byte is
                        // reduced to one of 32 bins by dropping its low 3 bits, for example 200 >>
                        // 3 = 25.
                        int indexRed = (buffer[p]) >> 3;
                        int indexGreen = (buffer[p + 1]) >> 3;
                        int indexBlue = (buffer[p + 2]) >> 3;

                        // The first index ends up being the bin of the red byte (p + 2) and the
                        // last the bin of the blue byte (p). This matches the red, green, blue
                        // order that CalculateMoments, Volume and Mark use. Index 0 on every axis
                        // stays zero so that later prefix sums have a zero border.
                        weights[indexBlue + 1, indexGreen + 1, indexRed + 1, 0]++;
                        momentsRed[indexBlue + 1, indexGreen + 1, indexRed + 1, 0] += buffer[p + 2];
                        momentsGreen[indexBlue + 1, indexGreen + 1, indexRed + 1, 0] += buffer[p + 1];
                        momentsBlue[indexBlue + 1, indexGreen + 1, indexRed + 1, 0] += buffer[p];
                        // Keeps the sum of squared channel values per cell so that Variance can
                        // get a box's spread without revisiting the pixels.
                        moments[indexBlue + 1, indexGreen + 1, indexRed + 1, 0] += ((buffer[p + 2] * buffer[p + 2]) +
                                                                                    (buffer[p + 1] * buffer[p + 1]) +
                                                                                    (buffer[p] * buffer[p]));
                    }
                }
            }
            finally
            {
                // The bits are unlocked even if the copy or the loop throws.
                image.UnlockBits(data);
            }
        } /* BuildHistogram() */

        /// <summary>
        /// Calculates the moments.
        /// </summary>
        private void CalculateMoments()
        {
            // Turns each per-cell array into a three-dimensional running total. After this, cell
            // [r, g, b] holds the sum over all cells with indices 1..r, 1..g and 1..b. The loops
            // start at 1 because row 0 is the zero border the sums read through red - 1.
            for (int red = 1; red < 33; ++red)
            {
                // area accumulates the green-blue plane for the current red slice and must restart
                // for each slice; adding the previous slice through red - 1 supplies the red
                // dimension.
                float[] area = new float[33];
                float[] areaRed = new float[33];
                float[] areaGreen = new float[33];
                float[] areaBlue = new float[33];
                float[] area2 = new float[33];

                for (int green = 1; green < 33; ++green)
                {
                    float line = 0, lineRed = 0, lineGreen = 0, lineBlue = 0, line2 = 0;
                    for (int blue = 1; blue < 33; ++blue)
                    {
                        line += weights[red, green, blue, 0];
                        lineRed += momentsRed[red, green, blue, 0];
                        lineGreen += momentsGreen[red, green, blue, 0];
                        lineBlue += momentsBlue[red, green, blue, 0];
                        line2 += moments[red, green, blue, 0];

                        area[blue] += line;
                        areaRed[blue] += lineRed;
                        areaGreen[blue] += lineGreen;
                        areaBlue[blue] += lineBlue;
                        area2[blue] += line2;

                        weights[red, green, blue, 0] = weights[red - 1, green, blue, 0] + area[blue];
                        momentsRed[red, green, blue, 0] = momentsRed[red - 1, green, blue, 0] + areaRed[blue];
                        momentsGreen[red, green, blue, 0] = momentsGreen[red - 1, green, blue, 0] + areaGreen[blue];
                        momentsBlue[red, green, blue, 0] = momentsBlue[red - 1, green, blue, 0] + areaBlue[blue];
                        moments[red, green, blue, 0] = moments[red - 1, green, blue, 0] + area2[blue];
                    } /* for(blue) */
                } /* for(green) */
            } /* for(red) */
        } /* CalculateMoments() */

        /// <summary>
        /// Builds the color map.
        /// </summary>
        /// <param name="colorCount">The color count.</param>
        /// <returns></returns>
        private Color[] BuildColorMap(int colorCount)
        {
            // Maximum cut
            Box[] cube = new Box[colorCount];
            // next is the box to split next: the one with the largest variance among cube[0..i].
            int next = 0;
            float[] vv = new float[colorCount];

            // First set contains all
            cube[0] = new Box();
            cube[0].R0 = cube[0].G0 = cube[0].B0 = 0;
            // The first box covers all 32 bins on each axis, that is indices 1..32, through the
            // exclusive lower bound 0.
            cube[0].R1 = 32;
            cube[0].G1 = 32;
            cube[0].B1 = 32;

            // Cut into the cubes
            for (int i = 1; i < colorCount; ++i)
            {
                // When the box with the highest variance cannot be cut, its variance is forced to
                // 0 and i is decremented. The same slot is then retried with the next best box.
                if (Cut(ref cube[next], ref cube[i]))
                {
                    vv[next] = (1 < cube[next].Vol) ? Variance(cube[next]) : 0;
                    vv[i] = (1 < cube[i].Vol) ? Variance(cube[i]) : 0;
                }
                else
                {
                    vv[next] = 0;
                    --i;
                } /* if..else */

                // While there are cubes left, set the next
                next = 0;
                float temp = vv[0];
                for (int k = 1; k <= i; ++k)
                {
                    if (temp < vv[k])
                    {
                        temp = vv[k];
                        next = k;
                    } /* if */
                } /* for */

                // Every remaining box has zero variance, or none can be split further, so the
                // palette is truncated to the boxes made so far. This is why the returned array
                // can be shorter than colorCount.
                if (temp <= 0.0)
                {
                    colorCount = i + 1;
                    break;
                } /* if */
            } /* for */

            Color[] colormap = new Color[colorCount];
            // Calculates final color map and returns it
            for (int k = 0; k < colorCount; ++k)
            {
                // Records in tag which palette entry owns each histogram cell. Later boxes cannot
                // overwrite earlier ones because the boxes do not overlap.
                Mark(ref cube[k], k, tag);
                float weight = Volume(cube[k], weights);
                if (weight != 0)
                {
                    // Each palette colour is the mean of the pixels in the box: the channel sum
                    // divided by the pixel count. The cast truncates the fraction.
                    byte red = (byte) (Volume(cube[k], momentsRed) / weight);
                    byte green = (byte) (Volume(cube[k], momentsGreen) / weight);
                    byte blue = (byte) (Volume(cube[k], momentsBlue) / weight);
                    colormap[k] = Color.FromArgb(red, green, blue);
                }
                else
                {
                    // A box containing no pixels receives black so that every palette slot is set.
                    colormap[k] = Color.Black;
                }
            } /* for k */

            return colormap;
        } /* BuildColorMap() */

        /// <summary>
        /// Cuts the specified 1st set.
        /// </summary>
        /// <param name="set1">The 1st set.</param>
        /// <param name="set2">The 2nd set.</param>
        /// <returns></returns>
        private bool Cut(ref Box set1, ref Box set2)
        {
            float wholeRed = Volume(set1, momentsRed);
            float wholeGreen = Volume(set1, momentsGreen);
            float wholeBlue = Volume(set1, momentsBlue);
            float wholeWeight = Volume(set1, weights);

            int cutRed = Maximize(set1, Red, set1.R0 + 1, set1.R1, wholeRed, wholeGreen, wholeBlue, wholeWeight);
            float maxRed = lastMax;
            int cutGreen = Maximize(set1, Green, set1.G0 + 1, set1.G1, wholeRed, wholeGreen, wholeBlue, wholeWeight);
            float maxGreen = lastMax;
            int cutBlue = Maximize(set1, Blue, set1.B0 + 1, set1.B1, wholeRed, wholeGreen, wholeBlue, wholeWeight);
            float maxBlue = lastMax;

            int direction;

            if ((maxRed >= maxGreen) && (maxRed >= maxBlue))
            {
                direction = 2;
            }
            else
            {
                if ((maxGreen >= maxRed) && (maxGreen >= maxBlue))
                {
                    direction = 1;
                }
                else
                {
                    direction = 0;
                } /* if..else */
            } /* if..else */

            // Returns false when no axis can be split with pixels on both sides, and leaves set2
            // untouched.
            if (cutRed < 0 && cutGreen < 0 && cutBlue < 0)
            {
                return false;
            }

            // set2 starts as a copy of set1, and the shared bound then moves, so set1 keeps the
            // lower part and set2 the upper part along the chosen axis.
            set2 = set1;

            switch (direction)
            {
                // Cut in r
                case 2:
                    set2.R0 = set1.R1 = cutRed;
                    break;

                // Cut in g
                case 1:
                    set2.G0 = set1.G1 = cutGreen;
                    break;

                // Cut in b
                case 0:
                    set2.B0 = set1.B1 = cutBlue;
                    break;
            } /* switch */

            // Refresh the volume
            set1.Vol = (set1.R1 - set1.R0) * (set1.G1 - set1.G0) * (set1.B1 - set1.B0);
            set2.Vol = (set2.R1 - set2.R0) * (set2.G1 - set2.G0) * (set2.B1 - set2.B0);

            return true;
        } /* Cut() */

        /// <summary>
        /// Maximizes the specified position.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="first">The first.</param>
        /// <param name="last">The last.</param>
        /// <param name="wholeRed">The whole red.</param>
        /// <param name="wholeGreen">The whole green.</param>
        /// <param name="wholeBlue">The whole blue.</param>
        /// <param name="wholeWeight">The whole weight.</param>
        /// <returns></returns>
        private int Maximize(Box cube, int direction, int first, int last, float wholeRed, float wholeGreen, float wholeBlue,
            float wholeWeight)
        {
            // The score for a split plane at i is |sum of the lower half|^2 / weight plus the same
            // for the upper half. Maximizing it minimizes the summed variance of the two halves,
            // because the total sum of squares does not depend on i. cut stays -1 when no plane
            // leaves pixels on both sides.
            float max = 0f;
            int cut = -1;

            Box half;
            // i runs from the lower bound + 1 to the upper bound - 1, so both halves are non-empty
            // on this axis. For a box spanning 0..32 that means planes 1..31.
            for (int i = first; i < last; ++i)
            {
                // bottom
                float halfRed, halfGreen, halfBlue, halfWeight;
                switch (direction)
                {
                    case 0:
                    default:
                        half = new Box() { R0 = cube.R0, R1 = cube.R1, G0 = cube.G0, G1 = cube.G1, B0 = cube.B0, B1 = i };
                        halfRed = Volume(half, momentsRed);
                        halfGreen = Volume(half, momentsGreen);
                        halfBlue = Volume(half, momentsBlue);
                        halfWeight = Volume(half, weights);
                        break;
                    case 1:
                        half = new Box() { R0 = cube.R0, R1 = cube.R1, G0 = cube.G0, G1 = i, B0 = cube.B0, B1 = cube.B1 };
                        halfRed = Volume(half, momentsRed);
                        halfGreen = Volume(half, momentsGreen);
                        halfBlue = Volume(half, momentsBlue);
                        halfWeight = Volume(half, weights);
                        break;
                    case 2:
                        half = new Box() { R0 = cube.R0, R1 = i, G0 = cube.G0, G1 = cube.G1, B0 = cube.B0, B1 = cube.B1 };
                        halfRed = Volume(half, momentsRed);
                        halfGreen = Volume(half, momentsGreen);
                        halfBlue = Volume(half, momentsBlue);
                        halfWeight = Volume(half, weights);
                        break;
                } /* switch */


                // Can't split
                if (halfWeight != 0)
                {
                    float tempMax = ((halfRed * halfRed) + (halfGreen * halfGreen) + (halfBlue * halfBlue)) / halfWeight;

                    halfRed = wholeRed - halfRed;
                    halfGreen = wholeGreen - halfGreen;
                    halfBlue = wholeBlue - halfBlue;
                    halfWeight = wholeWeight - halfWeight;

                    // Can't split
                    if (halfWeight != 0)
                    {
                        tempMax += ((halfRed * halfRed) + (halfGreen * halfGreen) + (halfBlue * halfBlue)) / halfWeight;

                        if (max < tempMax)
                        {
                            max = tempMax;
                            cut = i;
                        } /* if */
                    } /* if */
                } /* if */
            } /* for */

            lastMax = max;
            return cut;
        } /* Maximize() */

        /// <summary>
        /// Volumes the specified cube.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="moment">The moment.</param>
        /// <returns></returns>
        private float Volume(Box cube, float[,,,] moment)
        {
            // Inclusion-exclusion over the cumulative sums gives the total over the half-open box
            // (R0, R1] x (G0, G1] x (B0, B1]. The lower bounds are exclusive, which is why the
            // whole space is 0..32 and Mark starts at R0 + 1.
            return (moment[cube.R1, cube.G1, cube.B1, 0] - moment[cube.R1, cube.G1, cube.B0, 0] -
                    moment[cube.R1, cube.G0, cube.B1, 0]
                    + moment[cube.R1, cube.G0, cube.B0, 0] - moment[cube.R0, cube.G1, cube.B1, 0] +
                    moment[cube.R0, cube.G1, cube.B0, 0]
                    + moment[cube.R0, cube.G0, cube.B1, 0] - moment[cube.R0, cube.G0, cube.B0, 0]);
        } /* Volume() */

        /// <summary>
        /// Variances the specified cube.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <returns></returns>
        private float Variance(Box cube)
        {
            float volRed = Volume(cube, momentsRed);
            float volGreen = Volume(cube, momentsGreen);
            float volBlue = Volume(cube, momentsBlue);

            // Sum of squares minus the squared sum divided by the weight gives the box's total
            // squared error around its mean colour. The caller only invokes this when Vol is above
            // 1, and Vol counts cells rather than pixels, so an empty box would still divide by
            // zero weight here.
            return (moments[cube.R1, cube.G1, cube.B1, 0] - moments[cube.R1, cube.G1, cube.B0, 0] -
                    moments[cube.R1, cube.G0, cube.B1, 0] +
                    moments[cube.R1, cube.G0, cube.B0, 0] - moments[cube.R0, cube.G1, cube.B1, 0] +
                    moments[cube.R0, cube.G1, cube.B0, 0] + moments[cube.R0, cube.G0, cube.B1, 0] -
                    moments[cube.R0, cube.G0, cube.B0, 0] - (volRed * volRed + volGreen * volGreen + volBlue * volBlue) /
                    Volume(cube, weights));
        } /* Variance() */

        /// <summary>
        /// Marks the specified label.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="label">The label.</param>
        /// <param name="tag">The tag.</param>
        private void Mark(ref Box cube, int label, int[] tag)
        {
            for (int red = cube.R0 + 1; red <= cube.R1; ++red)
            {
                for (int green = cube.G0 + 1; green <= cube.G1; ++green)
                {
                    for (int blue = cube.B0 + 1; blue <= cube.B1; ++blue)
                    {
                        // Flattens (r, g, b) to r*1089 + g*33 + b, since 1024 + 64 + 1 = 33*33.
                        // For example (1, 2, 3) gives 1089 + 66 + 3 = 1158. tag holds 33^3 = 35937
                        // entries to cover every cell.
                        tag[(red << 10) + (red << 6) + red + (green << 5) + green + blue] = label;
                    } /* for b */
                } /* for g */
            } /* for r */
        } /* Mark() */

        /// <summary>
        /// Generates the quantized image.
        /// </summary>
        /// <param name="originalImage">The original image.</param>
        /// <param name="colormap">The colormap.</param>
        /// <returns></returns>
        public Bitmap GenerateQuantizedImage(Bitmap originalImage, Color[] colormap)
        {
            Bitmap resultImage = new Bitmap(originalImage.Width, originalImage.Height);
            try
            {

            // Format24bppRgb
            BitmapData originalImageLockBits = originalImage.LockBits(
                new Rectangle(0, 0, originalImage.Width, originalImage.Height), ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);
            BitmapData resultImageLockBits = resultImage.LockBits(
                new Rectangle(0, 0, resultImage.Width, resultImage.Height),
                ImageLockMode.WriteOnly,
                PixelFormat.Format24bppRgb);
            try
            {

            byte[] originalImageData = new byte[Math.Abs(originalImageLockBits.Stride) * originalImage.Height];
            byte[] resultImageData = new byte[Math.Abs(resultImageLockBits.Stride) * resultImage.Height];

            Marshal.Copy(originalImageLockBits.Scan0, originalImageData, 0, originalImageData.Length);

            // Converts every pixel
            for (int i = 0; i < originalImage.Height; ++i)
            {
                for (int j = 0; j < originalImage.Width; ++j)
                {
                    int orgImgPos = (i * originalImageLockBits.Stride) + (j * 3);

                    // Uses the same bin + 1 mapping as the histogram, so each pixel finds the cell
                    // that Mark labelled.
                    int indexRed = ((originalImageData[orgImgPos + 2]) >> 3) + 1;
                    int indexGreen = ((originalImageData[orgImgPos + 1]) >> 3) + 1;
                    int indexBlue = ((originalImageData[orgImgPos]) >> 3) + 1;

                    int ind = (indexRed << 10) + (indexRed << 6) + indexRed + (indexGreen << 5) + indexGreen + indexBlue;
                    // This lookup relies on tag having been filled by an earlier BuildColorMap
                    // call on this instance.
                    int tag2 = tag[ind];

                    int resImgPos = (i * resultImageLockBits.Stride) + (j * 3);

                    resultImageData[resImgPos] = colormap[tag2].B;
                    resultImageData[resImgPos + 1] = colormap[tag2].G;
                    resultImageData[resImgPos + 2] = colormap[tag2].R;
                }
            }

            // The result is written back in one block after all pixels have been converted, then
            // both bitmaps are unlocked.
            Marshal.Copy(resultImageData, 0, resultImageLockBits.Scan0, resultImageData.Length);
            }
            finally
            {
            originalImage.UnlockBits(originalImageLockBits);
            resultImage.UnlockBits(resultImageLockBits);
            }

            return resultImage;
            }
            catch
            {
                resultImage.Dispose();
                throw;
            }
        } /* GenerateQuantizedImage() */

        /// <summary>
        /// Generates the quantized image.
        /// </summary>
        /// <param name="originalImage">The original image.</param>
        /// <param name="colorCount">The color count.</param>
        /// <returns></returns>
        public Bitmap GenerateQuantizedImage(Bitmap originalImage, int colorCount)
        {
            // Builds a new palette from this image, which also refills tag, before mapping the
            // pixels.
            return GenerateQuantizedImage(originalImage, BuildColorMap(originalImage, colorCount));
        } /* GenerateQuantizedImage() */

        /// <summary>
        /// Generates the indexed image.
        /// </summary>
        /// <param name="originalImage">The original image.</param>
        /// <param name="colormap">The colormap.</param>
        /// <returns></returns>
        public Bitmap GenerateIndexedImage(Bitmap originalImage, Color[] colormap)
        {
            // Format8bppIndexed
            Bitmap resultImage = new Bitmap(originalImage.Width, originalImage.Height, PixelFormat.Format8bppIndexed);
            try
            {

            // Create the result bipmap's palette

            ColorPalette palette = resultImage.Palette;
            // Palette indices written to the pixels are at most colorCount - 1, which stays below
            // 256, so the byte cast later keeps the value.
            for (int i = 0; i < Math.Min(colormap.Length, MaxColors); i++)
            {
                palette.Entries[i] = colormap[i];
            } /* for i */

            // Unused palette slots are set to black.
            for (int i = colormap.Length; i < MaxColors; i++)
            {
                palette.Entries[i] = Color.Black;
            } /* for i */

            // Palette returns a copy, so the edited entries only take effect once they are
            // assigned back.
            resultImage.Palette = palette;



            BitmapData data = originalImage.LockBits(new Rectangle(0, 0, originalImage.Width, originalImage.Height), ImageLockMode.ReadOnly,
                PixelFormat.Format24bppRgb);
            BitmapData data2 = resultImage.LockBits(new Rectangle(0, 0, resultImage.Width, resultImage.Height), ImageLockMode.WriteOnly,
               PixelFormat.Format8bppIndexed);
            try
            {
                byte[] originalImageData = new byte[Math.Abs(data.Stride) * originalImage.Height];
                byte[] resultImageData = new byte[Math.Abs(data2.Stride) * resultImage.Height];

                Marshal.Copy(data.Scan0, originalImageData, 0, originalImageData.Length);

                // Converts every pixel
                for (int i = 0; i < originalImage.Height; ++i)
                {
                    for (int j = 0; j < originalImage.Width; ++j)
                    {
                        int orgImgPos = (i * data.Stride) + (j * 3);

                        int indexRed = ((originalImageData[orgImgPos + 2]) >> 3) + 1;
                        int indexGreen = ((originalImageData[orgImgPos + 1]) >> 3) + 1;
                        int indexBlue = ((originalImageData[orgImgPos]) >> 3) + 1;

                        int ind = (indexRed << 10) + (indexRed << 6) + indexRed + (indexGreen << 5) + indexGreen + indexBlue;
                        int tag2 = tag[ind];

                        byte paletteIndex = (byte)tag2;

                        // Indexed pixels use one byte each, so the column offset is j with no
                        // multiplier.
                        int resImgPos = (i * data2.Stride) + (j);

                        resultImageData[resImgPos] = paletteIndex;
                    }
                }

                Marshal.Copy(resultImageData, 0, data2.Scan0, resultImageData.Length);
            }
            finally
            {
                originalImage.UnlockBits(data);
                resultImage.UnlockBits(data2);
            }
            // Copies the DPI so that the output keeps the physical size of the original.
            // libgdiplus reports 0 dpi for some images; SetResolution(0, 0) would throw.
            if (originalImage.HorizontalResolution > 0 && originalImage.VerticalResolution > 0)
                resultImage.SetResolution(originalImage.HorizontalResolution, originalImage.VerticalResolution);
            return resultImage;
            }
            catch
            {
                resultImage.Dispose();
                throw;
            }
        } /* GenerateIndexedImage() */

        /// <summary>
        /// Generates the indexed image.
        /// </summary>
        /// <param name="originalImage">The original image.</param>
        /// <param name="colorCount">The color count.</param>
        /// <returns></returns>
        public Bitmap GenerateIndexedImage(Bitmap originalImage, int colorCount)
        {
            // Builds a new palette from this image, which also refills tag, before mapping the
            // pixels.
            return GenerateIndexedImage(originalImage, BuildColorMap(originalImage, colorCount));
        } /* GenerateIndexedImage() */

        #endregion /* Methods */
    }
}
