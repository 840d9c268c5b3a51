// Stand-in for the LazZiya.ImageResize library: the member that the kiosk's PrinterHelper calls.
// ScaleAndCrop scales an image to cover the target size and crops it at the target spot.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LazZiya.ImageResize
{
    public enum TargetSpot
    {
        Center
    }

    public static class ImageResize
    {
        public static Image ScaleAndCrop(this Image img, int newWidth, int newHeight, TargetSpot spot)
        {
            double scale = Math.Max((double)newWidth / img.Width, (double)newHeight / img.Height);
            int width = (int)Math.Ceiling(img.Width * scale), height = (int)Math.Ceiling(img.Height * scale);
            var result = new Bitmap(newWidth, newHeight);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(img, (newWidth - width) / 2, (newHeight - height) / 2, width, height);
            }
            return result;
        }
    }
}
