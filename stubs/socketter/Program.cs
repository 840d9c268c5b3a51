// Stand-in for socketter.exe, the kiosk's biometric photo service, which cannot be had here.
// It listens on port 12345 and takes one request a connection, as AsynchronousClient sends it:
// "photo path:code:name:decupe:country[|info]:isFlash". From the photo it writes, in output/, the
// processed photo (cut to a passport-photo shape around the centre), the task photo and, when
// isFlash is 1, the biometric and vesikalık photos that the app backs up. It answers their paths
// joined by '&' and closes the connection; a photo it cannot read gets paths ending in ".error".
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LazZiya.ImageResize;

namespace socketter
{
    static class Program
    {
        static void Main()
        {
            var output = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "output");
            var listener = new TcpListener(IPAddress.Any, 12345);
            listener.Start();
            Console.WriteLine("socketter stand-in on port 12345, output in " + output);
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var buffer = new byte[4096];
                    var request = Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    var answer = Encoding.UTF8.GetBytes(string.Join("&", Process(request.Split(':'), output)));
                    stream.Write(answer, 0, answer.Length);
                    Console.WriteLine(request + " -> " + Encoding.UTF8.GetString(answer));
                }
            }
        }

        /// <summary>Writes the photos made from the request's photo and gives their paths.</summary>
        static string[] Process(string[] request, string output)
        {
            var name = Path.Combine(output, request.Length > 2 ? request[2] : "request");
            try
            {
                Directory.CreateDirectory(output);
                using (var photo = Image.FromFile(request[0]))
                {
                    // Sizes at 300 dpi: passport 35 x 45 mm, task photo half of it, vesikalık 45 x 60 mm.
                    Save(photo.ScaleAndCrop(413, 531, TargetSpot.Center), name + ".jpg");
                    Save(photo.ScaleAndCrop(207, 266, TargetSpot.Center), name + "_task.jpg");
                    if (request[request.Length - 1] != "1") return new[] { name + ".jpg", name + "_task.jpg" };
                    Save(photo.ScaleAndCrop(photo.Height * 35 / 45, photo.Height, TargetSpot.Center), name + "_bio.jpg");
                    Save(photo.ScaleAndCrop(531, 709, TargetSpot.Center), name + "_vsk.jpg");
                    return new[] { name + ".jpg", name + "_task.jpg", name + "_bio.jpg", name + "_vsk.jpg" };
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return new[] { name + ".error", name + "_task.error" };
            }
        }

        static void Save(Image image, string path)
        {
            using (image) image.Save(path, ImageFormat.Jpeg);
        }
    }
}
