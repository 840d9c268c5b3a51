// Stand-in for the Canon camera SDK wrapper (EOSDigital): one camera is on the list. Its live
// view raises LiveViewUpdated with generated JPEG frames, a photo raises DownloadReady, and
// DownloadFile writes a generated JPEG into the folder asked for.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using EOSDigital.SDK;

namespace EOSDigital.API
{
    public delegate void CameraAddedHandler(CanonAPI sender);
    public delegate void LiveViewUpdate(Camera sender, Stream img);
    public delegate void ProgressHandler(object sender, int progress);
    public delegate void StateChangeHandler(Camera sender, StateEventID eventID, int parameter);
    public delegate void DownloadHandler(Camera sender, DownloadInfo Info);
    public delegate void SDKExceptionHandler(object sender, ErrorCode ex);
    public delegate void GeneralExceptionHandler(object sender, Exception ex);

    public class CanonAPI
    {
        private static readonly Camera camera = new Camera();

        /// <summary>Raised when a camera is plugged in; the stand-in's one camera is there from the start.</summary>
        public event CameraAddedHandler CameraAdded { add { } remove { } }

        public List<Camera> GetCameraList() => new List<Camera> { camera };
    }

    public static class ErrorHandler
    {
        public static event SDKExceptionHandler NonSevereErrorHappened { add { } remove { } }
        public static event GeneralExceptionHandler SevereErrorHappened { add { } remove { } }
    }

    public class DownloadInfo
    {
        public string FileName { get; internal set; }
    }

    public class Camera
    {
        private readonly Dictionary<PropertyID, object> settings = new Dictionary<PropertyID, object>();
        private int photoCount;
        private Timer liveView;

        public bool SessionOpen { get; private set; }
        public bool IsLiveViewOn { get; private set; }

        public event LiveViewUpdate LiveViewUpdated;
        public event ProgressHandler ProgressChanged { add { } remove { } }
        public event StateChangeHandler StateChanged { add { } remove { } }
        public event DownloadHandler DownloadReady;

        internal Camera() { }

        public void OpenSession() => SessionOpen = true;

        public void CloseSession()
        {
            StopLiveView(true);
            SessionOpen = false;
        }

        public void SetSetting(PropertyID propID, object value) => settings[propID] = value;

        public void SetCapacity(int bytesPerSector, int numberOfFreeClusters) { }

        public void SendCommand(CameraCommand command, int inParam = 0) { }

        public void StartLiveView()
        {
            IsLiveViewOn = true;
            liveView = liveView ?? new Timer(o => { if (IsLiveViewOn) LiveViewUpdated?.Invoke(this, new MemoryStream(Jpeg(640, 480))); }, null, 0, 100);
        }

        public void StopLiveView(bool LVOff = true)
        {
            IsLiveViewOn = false;
            liveView?.Dispose();
            liveView = null;
        }

        public void TakePhoto()
        {
            DownloadReady?.Invoke(this, new DownloadInfo { FileName = "IMG_" + Interlocked.Increment(ref photoCount).ToString("D4") + ".JPG" });
        }

        public void TakePhotoAsync() => ThreadPool.QueueUserWorkItem(o => TakePhoto());

        public void DownloadFile(DownloadInfo Info, string directory)
        {
            Directory.CreateDirectory(directory);
            File.WriteAllBytes(Path.Combine(directory, Info.FileName), Jpeg(1800, 1200));
        }

        /// <summary>A plain grey picture with the time on it, as a JPEG.</summary>
        private static byte[] Jpeg(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.Gray);
                graphics.DrawString(DateTime.Now.ToString("HH:mm:ss.fff"), SystemFonts.DefaultFont, Brushes.White, 10, 10);
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }

    /// <summary>Wraps the stream of a live view frame, as the SDK hands it on.</summary>
    public class WrapStream : Stream
    {
        private readonly Stream inner;

        public WrapStream(Stream stream) { inner = stream; }

        public override bool CanRead => inner.CanRead;
        public override bool CanSeek => inner.CanSeek;
        public override bool CanWrite => false;
        public override long Length => inner.Length;
        public override long Position { get => inner.Position; set => inner.Position = value; }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) => inner.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => inner.Seek(offset, origin);
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
