// Stand-in for the platform's file and image code, handed in by the example and the tests.
// Images are decoded, turned, scaled and encoded through SkiaSharp.
using System;
using System.IO;

using SkiaSharp;

using Shared;

namespace PlatformStubs
{
    public class StandInAttachment : IAttachment
    {
        public Stream CreateAttachmentFileReader(string path)
        {
            return File.OpenRead(path);
        }

        /// <summary>
        /// Writes the source upright (when exifRotate is set) and scaled down to fit within
        /// width x height to destination as a JPEG; false when the source cannot be decoded.
        /// </summary>
        public bool ScaleAndRotateImage(string source, string destination, bool exifRotate, AttachmentResizing resizing, float width, float height)
        {
            using (SKCodec codec = SKCodec.Create(source))
            {
                if (codec == null) { return false; }
                using (SKBitmap bitmap = SKBitmap.Decode(codec))
                {
                    if (bitmap == null) { return false; }
                    SKEncodedOrigin origin = exifRotate ? codec.EncodedOrigin : SKEncodedOrigin.TopLeft;
                    // EXIF orientations 5 to 8 swap width and height; 2, 4, 5 and 7 are mirrored.
                    bool sideways = origin >= SKEncodedOrigin.LeftTop;
                    bool mirrored = origin == SKEncodedOrigin.TopRight || origin == SKEncodedOrigin.BottomLeft || origin == SKEncodedOrigin.LeftTop || origin == SKEncodedOrigin.RightBottom;
                    int degrees = origin == SKEncodedOrigin.BottomRight || origin == SKEncodedOrigin.BottomLeft ? 180
                        : origin == SKEncodedOrigin.RightTop || origin == SKEncodedOrigin.RightBottom ? 90
                        : origin == SKEncodedOrigin.LeftTop || origin == SKEncodedOrigin.LeftBottom ? 270 : 0;

                    int uprightWidth = sideways ? bitmap.Height : bitmap.Width;
                    int uprightHeight = sideways ? bitmap.Width : bitmap.Height;
                    float scale = resizing == AttachmentResizing.None ? 1 : Math.Min(1, Math.Min(width / uprightWidth, height / uprightHeight));

                    using (SKBitmap result = new SKBitmap((int)Math.Round(uprightWidth * scale), (int)Math.Round(uprightHeight * scale)))
                    using (SKCanvas canvas = new SKCanvas(result))
                    using (SKImage image = SKImage.FromBitmap(bitmap))
                    {
                        canvas.Scale(scale);
                        if (degrees == 90) { canvas.Translate(bitmap.Height, 0); }
                        if (degrees == 180) { canvas.Translate(bitmap.Width, bitmap.Height); }
                        if (degrees == 270) { canvas.Translate(0, bitmap.Width); }
                        canvas.RotateDegrees(degrees);
                        if (mirrored)
                        {
                            canvas.Translate(bitmap.Width, 0);
                            canvas.Scale(-1, 1);
                        }
                        canvas.DrawImage(image, 0, 0, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
                        canvas.Flush();

                        using (SKData data = result.Encode(SKEncodedImageFormat.Jpeg, 90))
                        using (FileStream file = File.Create(destination))
                        {
                            data.SaveTo(file);
                        }
                    }
                    return true;
                }
            }
        }
    }
}
