/*
 * Encodes a bitmap as JPEG bytes at a chosen quality. It looks up the JPEG codec among the
 * installed image codecs by format Guid, then saves the image into a memory stream with one
 * quality parameter.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Engine.BusinessLogic.Extensions
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// The quality defaults to 50; GDI+ takes values from 0 to 100, and lower values give
        /// smaller files.
        /// </summary>
        public static byte[] GetJPegBytes(this Bitmap bitmap, long quality = 50)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ImageCodecInfo encoder = GetEncoder(ImageFormat.Jpeg);
                Encoder myEncoder = Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, quality);
                myEncoderParameters.Param[0] = myEncoderParameter;

                bitmap.Save(ms, encoder, myEncoderParameters);

                // ToArray copies the encoded bytes out before the using block disposes the stream.
                return ms.ToArray();
            }
        }

        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            // Returns null when no codec matches the format's Guid.
            return codecs.FirstOrDefault(codec => codec.FormatID == format.Guid);
        }
    }
}
