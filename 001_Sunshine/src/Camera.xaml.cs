/*
 * Drives a tethered camera from a WPF page: live view frames go into the Live image, and each
 * photo taken is downloaded into the Captured folder and shown under an overlay that depends on
 * MainWindow._helper.SelectedMenu (Funny, Popcorn, Biometric or Fotoroll). The constructor creates
 * the CanonAPI handler and calls OpenSession, which takes the first camera found, subscribes its
 * events and applies the configured settings. Load resets the page for the current mode, Start
 * switches the lights on and starts live view, and Capture counts down on a worker thread before
 * taking one photo, or three for Fotoroll. The camera's DownloadReady event saves each file, adds
 * its path to CapturedPhotoPathList and updates the page, while Stop turns the lights off and ends
 * live view. SDK events and the countdown thread reach the page through Dispatcher.Invoke, and all
 * configuration and shared UI come from static MainWindow members.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EOSDigital.API;
using EOSDigital.SDK;
using Solid.Arduino;
using Solid.Arduino.Firmata;
using Sunshine.Classes;

namespace Sunshine;

/// <summary>
/// Camera.xaml etkileşim mantığı
/// </summary>
public partial class Camera : Page
{
    /// <summary>
    /// Set to true only at the end of the constructor, just before OpenSession, and read by
    /// MainCamera_StateChanged. A Shutdown event is reported only once the constructor has got this
    /// far.
    /// </summary>
    public bool IsInit = false;

    /// <summary>
    /// Number of live view frames to drop. Read together with iCurrentFrameCount in
    /// MainCamera_LiveViewUpdated, and set by Start.
    /// </summary>
    private int iTotalFrameCount;
    /// <summary>
    /// Counts dropped frames up to iTotalFrameCount. While it is below the total, each frame raises
    /// it by one and is not shown.
    /// </summary>
    private int iCurrentFrameCount;

    /// <summary>
    /// SDK entry point created in the constructor. OpenSession reads its camera list, and its
    /// CameraAdded event drives reconnection.
    /// </summary>
    public CanonAPI APIHandler;
    public Camera() 
    {
        // If anything in here throws, the failure is only logged. IsInit then stays false and no
        // session is opened, so later calls find MainCamera null.
        try
        {
            InitializeComponent();

            CameraTheme.Text = MainWindow._language.CameraTheme;
            // The list must exist before Load clears it and before any DownloadReady event appends
            // to it.
            CapturedPhotoPathList = new List<string>();

            MainCamera = null;
            APIHandler = new CanonAPI();
            APIHandler.CameraAdded += APIHandler_CameraAdded;

            // ErrorHandler is static, so these handlers receive SDK errors from every camera call,
            // not only calls made by this page.
            ErrorHandler.SevereErrorHappened += ErrorHandler_SevereErrorHappened;
            ErrorHandler.NonSevereErrorHappened += ErrorHandler_NonSevereErrorHappened;

            // IsInit is set before OpenSession so that a Shutdown raised once the session is open
            // is already handled.
            IsInit = true;
            OpenSession();
        }
        catch (Exception ex)
        {
            Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: Camera, Hata: " + ex.Message);
        }
    }

    /// <summary>
    /// Stays null until OpenSession finds at least one camera, and is replaced by the first listed
    /// camera on each reopen. Load, Capture and the Start/Stop loops all depend on it.
    /// </summary>
    public EOSDigital.API.Camera MainCamera;
    /// <summary>
    /// Runs on an SDK thread and marshals all its work onto the UI thread with the synchronous
    /// Dispatcher.Invoke.
    /// </summary>
    private void APIHandler_CameraAdded(CanonAPI sender)
    {
        try
        {
            Dispatcher.Invoke(new Action(() => 
            {
                // Reconnection happens only when a camera was opened before: the old session is
                // closed, OpenSession picks the first camera again, and the main menu is shown. If
                // MainCamera is still null, no session is opened here and only the icon turns
                // green.
                if (MainCamera != null)
                {
                    if (MainCamera.SessionOpen)
                        MainCamera.CloseSession();
                    OpenSession();
                    MainWindow._helper.Open(MENU.MENU, true, false,"", false);
                }
                MainWindow._cameraIcon.Source = MainWindow._fileControl.GreenCamera;
            }));
        }
        catch (Exception ex)
        {
            Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: APIHandler_CameraAdded, Hata: " + ex.Message);
        }
    }
    /// <summary>
    /// Only the Shutdown event is handled; every other state event is ignored. On shutdown the page
    /// opens the ERROR menu with the text "Canon Error", shows the red camera icon, writes a log
    /// line and sends a Log.SendTelegram message tagged with DeviceName.
    /// </summary>
    private void MainCamera_StateChanged(EOSDigital.API.Camera sender, StateEventID eventID, int parameter)
    {
        try
        {                
            if (eventID == StateEventID.Shutdown)
            {
                if (IsInit == true)
                {
                    // The outer Invoke puts the whole sequence on the UI thread. The inner Invoke
                    // calls are then made from that same thread, so they run inline, one after
                    // another.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.Dispatcher.Invoke(new Action(() => MainWindow._helper.Open(MENU.ERROR, true, false,"Canon Error", false)));
                        this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => MainWindow._cameraIcon.Source = MainWindow._fileControl.RedCamera));                            
                        Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: MainCamera_StateChanged, Hata: " + "Canon Error-Shutdown");
                        Log.SendTelegram(MainWindow._fileControl.DeviceName, "Canon Error - Shutdown");
                    }));
                }
            }
        }
        catch (Exception ex)
        {
            Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: MainCamera_StateChanged, Hata: " + ex.Message);
        }
    }

    /// <summary>
    /// Subscribed in OpenSession. The body is empty, so download progress has no effect on the
    /// page.
    /// </summary>
    private void MainCamera_ProgressChanged(object sender, int progress)
    {
    }

    /// <summary>
    /// Logs the exception, then blocks whichever thread raised the error for one second. Unlike the
    /// non-severe handler, it does not re-enable the capture controls.
    /// </summary>
    private void ErrorHandler_SevereErrorHappened(object sender, Exception ex)
    {
        Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: ErrorHandler_SevereErrorHappened, Hata: " + ex.Message);
        Thread.Sleep(1000);            
    }     
    /// <summary>
    /// Each live view frame is decoded into a BitmapImage rotated by 90 degrees. OnLoad reads the
    /// whole stream during EndInit, so the wrapper can be disposed when the using block ends.
    /// Freeze lets this SDK thread hand the image to the UI thread.
    /// </summary>
    private void MainCamera_LiveViewUpdated(EOSDigital.API.Camera sender, Stream img)
    {
        try
        {
            try
            {
                using (var _img = new WrapStream(img))
                {
                    // Rewinds the source stream so decoding starts at its first byte. The SDK may
                    // hand over a stream that has already been read.
                    img.Position = 0;
                    System.Windows.Media.Imaging.BitmapImage EvfImage = new System.Windows.Media.Imaging.BitmapImage();
                    EvfImage.BeginInit();
                    EvfImage.StreamSource = _img;
                    EvfImage.Rotation = System.Windows.Media.Imaging.Rotation.Rotate90;
                    EvfImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    EvfImage.EndInit();
                    EvfImage.Freeze();

                    // A frame is dropped only while iCurrentFrameCount is below iTotalFrameCount.
                    // For example, with a total of 50 and a current count of 47, the next three
                    // frames are decoded but not shown. Start sets both counts to 50, so after
                    // Start every frame is shown.
                    if (iCurrentFrameCount < iTotalFrameCount)
                    {
                        iCurrentFrameCount++;
                        return;
                    }
                    // Invoke waits until the UI thread has set the image. A clone of the frozen
                    // bitmap is assigned, and the local reference is then dropped.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        Live.Source = EvfImage.Clone();
                    }));
                    EvfImage = null;
                }
            }
            catch (Exception ex)
            {
                Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: MainCamera_LiveViewUpdated, Hata: " + ex.Message);
            }
        }
        finally
        {
            // The finally block runs after every frame, whether it was shown, dropped by the early
            // return or failed. It forces a full collection and waits for finalizers each time.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
            
    }

    /// <summary>
    /// Enables or disables all five capture-related controls together, and can be called from any
    /// thread. Capture passes false before shooting; DownloadReady and the error paths pass true
    /// afterwards.
    /// </summary>
    private void CaptureStatus(bool _status)
    {
        if (!this.CheckAccess())
        {
            // From a background thread, each control is set in its own synchronous Invoke.
            this.Dispatcher.Invoke(new Func<System.Boolean>(() => Template_Live_For_Fotoroll.IsEnabled = _status));
            this.Dispatcher.Invoke(new Func<System.Boolean>(() => Template_Live.IsEnabled = _status));
            this.Dispatcher.Invoke(new Func<System.Boolean>(() => Detect.IsEnabled = _status));
            this.Dispatcher.Invoke(new Func<System.Boolean>(() => CaptureButton.IsEnabled = _status));
            this.Dispatcher.Invoke(new Func<System.Boolean>(() => FunnyList.IsEnabled = _status));
        }
        else
        {
            Template_Live_For_Fotoroll.IsEnabled = _status;
            Template_Live.IsEnabled = _status;
            Detect.IsEnabled = _status;
            CaptureButton.IsEnabled = _status;
            FunnyList.IsEnabled = _status;
        }
    }
    /// <summary>
    /// Full paths of the photos downloaded in the current round, in download order. It is cleared
    /// by Load and at the start of each Capture. Fotoroll builds its strip once the list holds
    /// three paths, and Select and Print check it to decide whether the printer button applies.
    /// </summary>
    public List<string> CapturedPhotoPathList { get; set; }
    /// <summary>
    /// Copy of FunnyList.SelectedIndex, read on the UI thread when DownloadReady needs it from a
    /// background thread.
    /// </summary>
    public int SelectedIndex { get; set; }
    /// <summary>
    /// Called once for each photo the camera sends to the host, usually on an SDK thread, which is
    /// why every UI write is marshalled through CheckAccess and Invoke. The file is saved, its path
    /// is appended, and the page is updated for the current mode. Any exception falls through to
    /// the shared catch, which restores the controls.
    /// </summary>
    private void MainCamera_DownloadReady(EOSDigital.API.Camera sender, DownloadInfo Info)
    {
        try
        {
            // The download must finish before the path is built. The path assumes the file is
            // stored under Info.FileName, so Captured "D:\Photos" and the name "IMG_0001.JPG" give
            // "D:\Photos\IMG_0001.JPG".
            sender.DownloadFile(Info, MainWindow._fileControl.Captured);
            CapturedPhotoPathList.Add(Path.Combine(MainWindow._fileControl.Captured, Info.FileName));
                
            var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            // new Uri(string) accepts only an absolute path and throws for a relative one, so
            // Captured has to be absolute. OnLoad reads the file fully at EndInit, and the frozen
            // image can then cross threads.
            bitmapImage.UriSource = new Uri(CapturedPhotoPathList.Last());
            bitmapImage.Rotation = System.Windows.Media.Imaging.Rotation.Rotate90;
            bitmapImage.EndInit();
            bitmapImage.Freeze();
                
            // Outside Fotoroll, the new photo replaces the preview and the printer button appears.
            // In Fotoroll the captured area keeps its strip frame until all three shots have
            // arrived, and only the border is made visible.
            if (!this.CheckAccess()) 
            {
                if (MainWindow._helper.SelectedMenu != (int)SELECTED.Fotoroll)
                {
                    this.Dispatcher.Invoke(new Func<Visibility>(() => this.Printer.Visibility = Visibility.Visible));
                    this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => CapturedPhoto.Source = bitmapImage));
                    this.Dispatcher.Invoke(new Func<string>(() => Message.Text = MainWindow._language.TakePhoto));                        
                    this.Dispatcher.Invoke(new Func<Visibility>(() =>MessageTop.Visibility = Visibility.Hidden));                        
                            
                }
                this.Dispatcher.Invoke(new Func<Visibility>(() => CapturedBorder.Visibility = Visibility.Visible));                    
            } 
            else
            {
                if (MainWindow._helper.SelectedMenu != (int)SELECTED.Fotoroll)
                {
                    CapturedPhoto.Source = bitmapImage;
                    this.Printer.Visibility = Visibility.Visible;
                    MessageTop.Visibility = Visibility.Hidden;
                    Message.Text = MainWindow._language.TakePhoto;
                           
                }
                CapturedBorder.Visibility = Visibility.Visible;                                                
            }

            // Re-arms the counter that Capture switched off, starting again from WaitingTime.
            MainWindow._fileControl.RemainingTime = MainWindow._fileControl.WaitingTime;
            MainWindow._fileControl.CounterActive = true;
                
            // Funny mode shows the overlay the user picked on top of the captured photo. This
            // assumes _funnyPNG is indexed in the same order as the _funnyJPG items listed in
            // FunnyList.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                if (!this.CheckAccess())
                    this.Dispatcher.Invoke(new Func<System.Int32>(() => SelectedIndex = FunnyList.SelectedIndex));
                else
                    SelectedIndex = FunnyList.SelectedIndex; 
                // With nothing selected the index is -1, and the first overlay is used. An index
                // of 2 uses _funnyPNG[2].
                if (SelectedIndex < 0)
                {
                    if (!this.CheckAccess()) 
                        this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => Template_Captured.Source = MainWindow._funnyPNG[0].ImageData));
                    else
                         Template_Captured.Source = MainWindow._funnyPNG[0].ImageData;
                }
                else  
                { 
                    if (!this.CheckAccess())
                        this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => Template_Captured.Source = MainWindow._funnyPNG[SelectedIndex].ImageData));
                    else
                        Template_Captured.Source = MainWindow._funnyPNG[SelectedIndex].ImageData;
                }

                if (!this.CheckAccess()) 
                {
                    this.Dispatcher.Invoke(new Func<Visibility>(() => Template_CapturedBorder.Visibility = Visibility.Visible));                        
                    this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.TakePhoto));                                           
                }    
                else 
                {
                    Template_CapturedBorder.Visibility = Visibility.Visible;                            
                    Message.Text = MainWindow._language.TakePhoto;                    
                }
            }       

            // Popcorn always shows the first locked overlay. Capture sends any selection above 0
            // to the PAPER menu instead of shooting, so only index 0 gets this far.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            {
                if (!this.CheckAccess()) 
                {
                    this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => Template_Captured.Source = MainWindow._funnyLockedPNG[0].ImageData));
                    this.Dispatcher.Invoke(new Func<Visibility>(() => Template_CapturedBorder.Visibility = Visibility.Visible));
                    this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.TakePhoto));                        
                }
                else
                {
                    Template_Captured.Source = MainWindow._funnyLockedPNG[0].ImageData;
                    Template_CapturedBorder.Visibility = Visibility.Visible;
                    Message.Text = MainWindow._language.TakePhoto;
                }
            }

            // In Fotoroll this runs once for each of the three shots. The else below belongs to
            // this check, so every other mode re-enables the capture controls straight away, while
            // Fotoroll re-enables them only once the strip is built or when an error occurs.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                if (!this.CheckAccess()) 
                    this.Dispatcher.Invoke(new Func<System.Int32>(() => SelectedIndex = FunnyList.SelectedIndex));
                else
                    SelectedIndex = FunnyList.SelectedIndex;

                // The first and second downloads (counts 1 and 2) only show the border. The third
                // reaches a count of 3 and builds the strip. Because the test is >= 3, any further
                // download in the same round would build it again.
                if (CapturedPhotoPathList.Count >= 3)
                {
                    if (!this.CheckAccess()) 
                        this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.PhotoReady));
                    else
                        Message.Text = MainWindow._language.PhotoReady;
                        
                    // FotorollPrePrintedImage returns a tuple. Item1 is stored as LastPrinted,
                    // Item2 as LastMail, and Item3 is a path that is shown in CapturedPhoto.
                    PrinterHelper _printerHelper = new();

                    var strip = _printerHelper.FotorollPrePrintedImage();
                    // A strip that cannot be made takes the failure path below, which re-enables
                    // capture.
                    if (strip == null)
                        throw new InvalidOperationException("FotorollPrePrintedImage returned null");
                    // These values are read by the print and mail menus that Print opens later.
                    MainWindow._helper.LastPrinted = strip.Item1;
                    MainWindow._helper.LastMail = strip.Item2;
                    // Item3 must be an absolute path for new Uri. On the background branch the
                    // BitmapImage is created inside the lambda, so it belongs to the UI thread
                    // that displays it.
                    if (!this.CheckAccess()) 
                        this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => CapturedPhoto.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(strip.Item3))));    
                    else
                        CapturedPhoto.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(strip.Item3));
                        
                    if (!this.CheckAccess()) 
                        this.Dispatcher.Invoke(new Func<Visibility>(() => this.Printer.Visibility = Visibility.Visible));
                    else
                        this.Printer.Visibility = Visibility.Visible;

                    if (!this.CheckAccess()) 
                    {
                        this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.TakePhoto));                        
                        this.Dispatcher.Invoke(new Func<Visibility>(() =>MessageTop.Visibility = Visibility.Hidden));
                    }     
                    else
                    {
                        Message.Text = MainWindow._language.TakePhoto;
                        MessageTop.Visibility = Visibility.Hidden;
                    }

                    CaptureStatus(true);
                }
                    
            }          
            else             
                CaptureStatus(true);
          
        }
        catch (Exception ex)
        {
            // Every failure in this method ends here, whatever the mode. After a one-second pause
            // the user is asked to try again, and both the controls and the counter are re-enabled
            // so the kiosk does not stay locked.
            Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: MainCamera_DownloadReady, Hata: " + ex.Message);
            Thread.Sleep(1000);
            if (!this.CheckAccess()) 
                this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.CameraTryAgain));
            else
                Message.Text = MainWindow._language.CameraTryAgain;
            CaptureStatus(true);
            MainWindow._fileControl.CounterActive = true;       
        }
    }

    /// <summary>
    /// Logs the SDK error name and its value in hex; for example, a code of 255 is written as
    /// "(FF)". It then pauses one second, restores the photo prompt and re-enables capture. The
    /// counter is re-armed only when the current menu is not MENU.MENU.
    /// </summary>
    private void ErrorHandler_NonSevereErrorHappened(object sender, ErrorCode ex)
    {
        Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: ErrorHandler_NonSevereErrorHappened, Hata: " + $"SDK Error code: {ex} ({((int)ex):X})");
        Thread.Sleep(1000);
        if (!this.CheckAccess()) 
            this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.TakePhoto));
        else
            Message.Text = MainWindow._language.TakePhoto;
            
        CaptureStatus(true);            
        if (MainWindow._helper.Current() != MENU.MENU)
            MainWindow._fileControl.CounterActive = true;
    }
    /// <summary>
    /// Connects to the first camera in the SDK list, closing any session that is still open, and
    /// subscribes the four camera events this page handles. Settings are applied only after the
    /// session is open. With no camera the red icon is shown and MainCamera keeps its previous
    /// value. Failures are only logged.
    /// </summary>
    private void OpenSession()
    {
        try
        {
            var _cams = APIHandler.GetCameraList();

            if (_cams.Count > 0)
            {
                if (MainCamera?.SessionOpen == true)
                    MainCamera.CloseSession();

                MainCamera = _cams[0];                
                MainCamera.OpenSession();               
                MainCamera.LiveViewUpdated += MainCamera_LiveViewUpdated;
                MainCamera.ProgressChanged += MainCamera_ProgressChanged;
                MainCamera.StateChanged += MainCamera_StateChanged;
                MainCamera.DownloadReady += MainCamera_DownloadReady;
                // Saving to the host makes the camera deliver each shot through DownloadReady
                // instead of keeping it on its card.
                MainCamera.SetSetting(PropertyID.SaveTo, (int)EOSDigital.SDK.SaveTo.Host);
                // Tells the camera how much room the host has, as 4096-byte units times
                // int.MaxValue. The SDK expects this when shots are saved to the host.
                MainCamera.SetCapacity(4096, int.MaxValue);
                // ISO, metering, AE mode and aperture are stored in configuration as text and
                // turned into SDK values by the lookup tables before being sent.
                MainCamera.SetSetting(PropertyID.ISO, ISOValues.GetValue(MainWindow._fileControl.Iso).IntValue);
                MainCamera.SetSetting(PropertyID.MeteringMode, MeteringModeValues.GetValue(MainWindow._fileControl.Meteringmode).IntValue);
                MainCamera.SetSetting(PropertyID.AEModeSelect, AEModeValues.GetValue(MainWindow._fileControl.Mod).IntValue);
                MainCamera.SetSetting(PropertyID.Av, AvValues.GetValue(MainWindow._fileControl.Fnumber).IntValue);

                // The AF mode is stored as an enum member name and matched by exact,
                // case-sensitive string comparison. A configured name that matches no member
                // leaves the camera's AF mode unchanged. The same pattern is used below for
                // picture style, image quality and white balance.
                foreach (var item in (AFMode[])Enum.GetValues(typeof(AFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.FunnyAF)
                    {
                        MainCamera.SetSetting(PropertyID.AFMode, (int)item);
                        break;
                    }
                }

                // Sharpness, contrast, saturation and colour tone come from configuration. The
                // description is sent after the picture style has been selected.
                PictureStyleDesc myPicStyle = new PictureStyleDesc
                {
                    Sharpness = MainWindow._fileControl.Sharpness,
                    Contrast = MainWindow._fileControl.Contrast,
                    Saturation = MainWindow._fileControl.Saturation,
                    ColorTone = MainWindow._fileControl.Colortone
                };

                foreach (var item in (PictureStyle[])Enum.GetValues(typeof(PictureStyle)))
                {
                    if (item.ToString() == MainWindow._fileControl.PictureStyle)
                    {
                        MainCamera.SetSetting(PropertyID.PictureStyle, (int)item);
                        break;
                    }
                }

                MainCamera.SetSetting(PropertyID.PictureStyleDesc, myPicStyle);

                foreach (var item in (ImageQuality[])Enum.GetValues(typeof(ImageQuality)))
                {
                    if (item.ToString() == MainWindow._fileControl.Imageformat)
                    {
                        MainCamera.SetSetting(PropertyID.ImageQuality, (int)item);
                        break;
                    }
                }

                foreach (var item in (WhiteBalance[])Enum.GetValues(typeof(WhiteBalance)))
                {
                    if (item.ToString() == MainWindow._fileControl.Whitebalance)
                    {
                        MainCamera.SetSetting(PropertyID.WhiteBalance, (int)item);
                        break;
                    }
                }

                // The icon is green when a camera was found and opened, and red when the list was
                // empty.
                if (!this.CheckAccess()) 
                    this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => MainWindow._cameraIcon.Source = MainWindow._fileControl.GreenCamera));
                else
                    MainWindow._cameraIcon.Source = MainWindow._fileControl.GreenCamera;
            }
            else
            {
                if (!this.CheckAccess()) 
                    this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => MainWindow._cameraIcon.Source = MainWindow._fileControl.RedCamera));
                else
                    MainWindow._cameraIcon.Source = MainWindow._fileControl.RedCamera;
            }
        }
        catch (Exception ex)
        {
            Classes.Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: OpenSession, Hata: " + ex.Message);
        }      
    }
    /// <summary>
    /// Resets the page to its default layout and clears the previous photos, then applies the
    /// layout, overlay list and AF settings for the current SelectedMenu. In each mode the visual
    /// setup comes before the AF loops, so if MainCamera is null the SetSetting call throws after
    /// the layout is already in place, and the catch only logs it.
    /// </summary>
    public void Load()
    {
        try
        {
            CameraTakePrintButton.Text = MainWindow._language.CameraTakePrint;      
            Template_Live_For_Fotoroll.Visibility = Visibility.Hidden;
            LiveBorder.BorderBrush = System.Windows.Media.Brushes.LightGray;
            LiveBorder.Visibility = Visibility.Visible;
            // Default geometry for the captured photo frame. Fotoroll replaces these values below,
            // and other modes rely on them being restored here.
            CapturedBorder.Margin = new Thickness(-100, -5, -5, -5);
            CapturedBorder.Width = 305;
            CapturedBorder.Height = 450;
            CapturedBorder.BorderThickness = new Thickness(6);
            CapturedBorder.Visibility = Visibility.Hidden;                                                                          
            Printer.Visibility = Visibility.Hidden;
            Funny.Visibility = Visibility.Hidden;                                                           
            Template_CapturedBorder.Visibility = Visibility.Hidden;                                     
            DetectBorder.Visibility = Visibility.Hidden;
            ExampleBiometric.Visibility = Visibility.Hidden;
            Template_Live.Visibility = Visibility.Visible;                                                 
            // Clearing here stops photos from a previous visit from enabling the printer button in
            // Select or Print.
            CapturedPhotoPathList.Clear();
                
            // Funny mode lists _funnyJPG items and overlays _funnyPNG at the same index, starting
            // with the first theme. AF and live view AF use the Funny settings.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                Funny.Visibility = Visibility.Visible;
                FunnyList.ItemsSource = MainWindow._funnyJPG;
                FunnyList.SelectedIndex = 0;
                Template_Live.Source = MainWindow._funnyPNG[0].ImageData;

                foreach (var item in (AFMode[])Enum.GetValues(typeof(AFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.FunnyAF)
                    {
                        MainCamera.SetSetting(PropertyID.AFMode, (int)item);
                        break;
                    }
                }

                foreach (var item in (EvfAFMode[])Enum.GetValues(typeof (EvfAFMode)))
                {
                    if(item.ToString() == MainWindow._fileControl.FunnyEvfAF)
                    {
                        MainCamera.SetSetting(PropertyID.Evf_AFMode, (int)item);
                        break;
                    }
                }
            }
                
            // Biometric mode shows no overlay. It displays the detect frame and the example
            // picture instead, and uses the Bio AF settings.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            {
                Template_Live.Visibility = Visibility.Hidden;
                DetectBorder.Visibility = Visibility.Visible;
                ExampleBiometric.Visibility = Visibility.Visible;
                CameraTheme.Text = MainWindow._language.CameraTheme;
                foreach (var item in (AFMode[])Enum.GetValues(typeof(AFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.BioAF)
                    {
                        MainCamera.SetSetting(PropertyID.AFMode, (int)item);
                        break;
                    }
                }

                foreach (var item in (EvfAFMode[])Enum.GetValues(typeof(EvfAFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.BioEvfAF)
                    {
                        MainCamera.SetSetting(PropertyID.Evf_AFMode, (int)item);
                        break;
                    }
                }
            }

            // Popcorn mode lists the locked themes. Only the first can be photographed directly,
            // and Select and Capture treat the others as locked.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            {
                Funny.Visibility = Visibility.Visible;
                FunnyList.ItemsSource = MainWindow._funnyLockedJPG;
                FunnyList.SelectedIndex = 0;
                Template_Live.Source = MainWindow._funnyLockedPNG[0].ImageData;
                foreach (var item in (AFMode[])Enum.GetValues(typeof(AFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.PopcornAF)
                    {
                        MainCamera.SetSetting(PropertyID.AFMode, (int)item);
                        break;
                    }
                }

                foreach (var item in (EvfAFMode[])Enum.GetValues(typeof(EvfAFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.PopcornEvfAF)
                    {
                        MainCamera.SetSetting(PropertyID.Evf_AFMode, (int)item);
                        break;
                    }
                }
            }

            // Fotoroll mode makes the captured frame a narrow strip (165 by 480) beside a
            // transparent live border, and shows the strip frame over live view. The live and
            // captured overlays both start at index 0.
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                Funny.Visibility = Visibility.Visible;
                FunnyList.SelectedIndex = 0;
                FunnyList.ItemsSource = MainWindow._fotorollPNGs;
                CapturedBorder.Visibility = Visibility.Visible;
                CapturedBorder.Width = 165;
                CapturedBorder.Height = 480;
                Template_Live_For_Fotoroll.Visibility = Visibility.Visible;
                Template_Live_For_Fotoroll.Source = MainWindow._fileControl.FotorollBorderPng;
                CapturedBorder.Margin = new Thickness(-100, -135, -5, -5);
                CapturedBorder.BorderThickness = new Thickness(2);
                LiveBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
                Template_Live.Source = MainWindow._fotorollLive_PNGs[0].ImageData;
                CapturedPhoto.Source = MainWindow._fotorollCaptured_PNGs[0].ImageData;
                foreach (var item in (AFMode[])Enum.GetValues(typeof(AFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.FotorollAF)
                    {
                        MainCamera.SetSetting(PropertyID.AFMode, (int)item);
                        break;
                    }
                }

                foreach (var item in (EvfAFMode[])Enum.GetValues(typeof(EvfAFMode)))
                {
                    if (item.ToString() == MainWindow._fileControl.FotorollEvfAF)
                    {
                        MainCamera.SetSetting(PropertyID.Evf_AFMode, (int)item);
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Load, Hata: " + ex.Message);
        }
    }
    /// <summary>
    /// Keeps a theme selected at all times: a negative index is reset to 0 and the method returns
    /// without updating the overlays. Otherwise the live overlay for the current mode follows the
    /// selection, using the same index into that mode's image list.
    /// </summary>
    private void Select(object o, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        try
        {
            if (FunnyList.SelectedIndex < 0)
            {
                FunnyList.SelectedIndex = 0;
                return;
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
            {
                if (CapturedPhotoPathList.Count > 0)
                    this.Printer.Visibility = Visibility.Visible;
                Template_Live.Source = MainWindow._funnyPNG[FunnyList.SelectedIndex].ImageData;
                Template_Live.Visibility = Visibility.Visible;
            }
            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            {
                if (CapturedPhotoPathList.Count > 0)
                    this.Printer.Visibility = Visibility.Visible;
                // Choosing any locked theme (index above 0) shows the lock message. Capture sends
                // those selections to the PAPER menu.
                if (FunnyList.SelectedIndex > 0)
                    Message.Text = MainWindow._language.ThemeLockTouch;
                else
                    Message.Text = MainWindow._language.TakePhoto;
                Template_Live.Source = MainWindow._funnyLockedPNG[FunnyList.SelectedIndex].ImageData;
                Template_Live.Visibility = Visibility.Visible;
            }

            if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            {
                if (CapturedPhotoPathList.Count > 0)
                    this.Printer.Visibility = Visibility.Visible;

                // Before the first Fotoroll shot, the captured area previews the strip frame that
                // matches the chosen theme.
                if (CapturedPhotoPathList.Count == 0)
                {
                    CapturedBorder.Visibility = Visibility.Visible;
                    CapturedPhoto.Source = MainWindow._fotorollCaptured_PNGs[FunnyList.SelectedIndex].ImageData;
                    CapturedPhoto.Visibility = Visibility.Visible;
                }
                Template_Live.Source = MainWindow._fotorollLive_PNGs[FunnyList.SelectedIndex].ImageData;
                Template_Live.Visibility = Visibility.Visible;
            }
        }
        catch (Exception ex)
        {
            Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Camera.cs:Select, Hata: " + ex.Message);
        }
    }
    /// <summary>
    /// With no photo taken, the button simply hides itself. Otherwise the next menu is chosen from
    /// the mode and its print or mail flags, with print checked before mail. If neither flag is set
    /// in Biometric, Popcorn or Fotoroll, nothing opens.
    /// </summary>
    private void Print(object o, System.Windows.Input.MouseEventArgs e)
    {
        if(CapturedPhotoPathList.Count == 0)
        {
            Printer.Visibility = Visibility.Hidden;
            return;
        }

        if(MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
        {
            MainWindow._helper.Open(MENU.PREVIEW,false,true,"",false);
        }    	
        else if(MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
        {
            if (MainWindow._fileControl.IsBiometricPrint == true)
            {
                MainWindow._helper.Open(MENU.PRINTER,true,true,"",false);
            }
            else if (MainWindow._fileControl.IsBiometricMail == true)
            {
                MainWindow._helper.Open(MENU.MAIL,true,true,"",false);
            }
        }        	
        else if(MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
        {
            if (MainWindow._fileControl.IsPopcornPrint == true)
            {
                MainWindow._helper.Open(MENU.PAPER,false,true,"",false);
            }
            else if (MainWindow._fileControl.IsPopcornMail == true)
            {
                MainWindow._helper.Open(MENU.PAPER,false,true,"",false);
            } 
        }
        	
        else if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
        {
            if (MainWindow._fileControl.IsFotorollPrint == true)
            {
                MainWindow._helper.Open(MENU.PRINTER,true,true,"",false);
            }
            else if (MainWindow._fileControl.IsFotorollMail == true)
            {
                MainWindow._helper.Open(MENU.MAIL,true,true,"",false);
            }
        }
    }
    /// <summary>
    /// Switches the lights on when LightActive is set. LightOn is async void, so Start does not
    /// wait for the lights. It then restarts live view, retrying every 100 ms for as long as a step
    /// throws. Start writes Live.Source directly, so it must run on the page's UI thread, where the
    /// two 500 ms pauses block the UI for about a second.
    /// </summary>
    public void Start()
    {
        if (MainWindow._fileControl.LightActive == true)
            LightOn();
                                 
        bool _continue;
        do
        {
            _continue = false;
            try
            {
                // With no camera session there is nothing to start, so the loop exits without
                // retrying.
                if (MainCamera?.SessionOpen != true)
                {
                    break;
                }
                // Both counts are set to 50, so MainCamera_LiveViewUpdated drops no frames after
                // this point.
                iTotalFrameCount = 50;
                iCurrentFrameCount = iTotalFrameCount;
                Live.Source = null;
                // Sends the shutter command with 1 and then with 0, 500 ms apart, before live view
                // starts.
                MainCamera.SendCommand(CameraCommand.PressShutterButton, 1);
                Thread.Sleep(500);
                MainCamera.SendCommand(CameraCommand.PressShutterButton, 0);
                Thread.Sleep(500);                
                MainCamera.StartLiveView();                
            }
            catch (Exception ex)
            {
                _continue = true;
                Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: Camera.cs:Start, Hata: " + ex.Message);
                Thread.Sleep(100);
            }
        }while(_continue == true);        
    }
    /// <summary>
    /// Switches the lights off when LightActive is set, then stops live view. The loop retries
    /// every 100 ms while StopLiveView throws, and returns at once when there is no camera or its
    /// session is closed.
    /// </summary>
    public void Stop()
    {
        if (MainWindow._fileControl.LightActive == true)                  
            LightOff();

        bool _continue;
        do
        {
            _continue = false;
            try
            {
                if (MainCamera == null)
                {
                    break;
                }
                if (MainCamera.SessionOpen == true) MainCamera.StopLiveView(true);
            }
            catch (Exception ex)
            {
                _continue = true;
                Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: Camera.cs:Stop, Hata: " + ex.Message);
                Thread.Sleep(100);
            }
        }while(_continue == true);
    }
    /// <summary>
    /// Searches the serial ports for a Firmata device and may return null; every caller checks for
    /// null before opening a session.
    /// </summary>
    private ISerialConnection GetConnection()
    {
        return EnhancedSerialConnection.Find();
    }
    /// <summary>
    /// After a one-second pause, toggles the four light pins through the Arduino: closed, open,
    /// closed, open, 150 ms apart, so they end in the open state. The method blocks its thread for
    /// about 1.45 seconds in total. Only the Arduino path is driven here, and errors are only
    /// logged.
    /// </summary>
    public void FlashEffect()
    {
        try
        {
            Thread.Sleep(1000);   
            if (MainWindow._fileControl.ArduinoActive == true)
            {
                ISerialConnection _connection = GetConnection(); 
                if (_connection != null)
                { 
                    using (var session = new ArduinoSession(_connection))
                    {
                        // The firmware and protocol version are queried before any pin command,
                        // and each pin is put into PWM output mode before it is written.
                        session.GetFirmware();
                        session.GetProtocolVersion();
                        session.SetDigitalPinMode(MainWindow._fileControl.Toppin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Backpin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Initpin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Frontpin, PinMode.PwmOutput);
                        session.SetDigitalPin(MainWindow._fileControl.Toppin, MainWindow._fileControl.Topclose);
                        session.SetDigitalPin(MainWindow._fileControl.Backpin, MainWindow._fileControl.Backclose);
                        session.SetDigitalPin(MainWindow._fileControl.Initpin, MainWindow._fileControl.Initclose);
                        session.SetDigitalPin(MainWindow._fileControl.Frontpin, MainWindow._fileControl.Frontclose);
                        Thread.Sleep(150);
                        session.SetDigitalPin(MainWindow._fileControl.Toppin, MainWindow._fileControl.Topopen);
                        session.SetDigitalPin(MainWindow._fileControl.Backpin, MainWindow._fileControl.Backopen);
                        session.SetDigitalPin(MainWindow._fileControl.Initpin, MainWindow._fileControl.Initopen);
                        session.SetDigitalPin(MainWindow._fileControl.Frontpin, MainWindow._fileControl.Frontopen);
                        Thread.Sleep(150);
                        session.SetDigitalPin(MainWindow._fileControl.Toppin, MainWindow._fileControl.Topclose);
                        session.SetDigitalPin(MainWindow._fileControl.Backpin, MainWindow._fileControl.Backclose);
                        session.SetDigitalPin(MainWindow._fileControl.Initpin, MainWindow._fileControl.Initclose);
                        session.SetDigitalPin(MainWindow._fileControl.Frontpin, MainWindow._fileControl.Frontclose);
                        Thread.Sleep(150);
                        session.SetDigitalPin(MainWindow._fileControl.Toppin, MainWindow._fileControl.Topopen);
                        session.SetDigitalPin(MainWindow._fileControl.Backpin, MainWindow._fileControl.Backopen);
                        session.SetDigitalPin(MainWindow._fileControl.Initpin, MainWindow._fileControl.Initopen);
                        session.SetDigitalPin(MainWindow._fileControl.Frontpin, MainWindow._fileControl.Frontopen); 
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Write(LOG_TYPE.ARDUINO_ERROR, "Fonksiyon: Camera.cs:FlashEffect, Hata: " + ex.Message);
        }          
    }
    /// <summary>
    /// Opens the light pins through the Arduino, through HTTP requests to Raspiurl, or both,
    /// depending on the flags. Biometric mode leaves the back pin untouched. Being async void, the
    /// method cannot be awaited, and any exception, including one after an await, is handled by its
    /// own catch.
    /// </summary>
    public async void LightOn()
    {
        try
        {
            if (MainWindow._fileControl.ArduinoActive == true)
            {
                ISerialConnection _connection = GetConnection(); 
                if (_connection != null)
                { 
                    using (var session = new ArduinoSession(_connection))
                    {
                        session.GetFirmware();
                        session.GetProtocolVersion();
                        session.SetDigitalPinMode(MainWindow._fileControl.Toppin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Backpin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Initpin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Frontpin, PinMode.PwmOutput);
                        session.SetDigitalPin(MainWindow._fileControl.Toppin, MainWindow._fileControl.Topopen);
                        
                        if (MainWindow._helper.SelectedMenu!=(int)SELECTED.Biometric)
                        session.SetDigitalPin(MainWindow._fileControl.Backpin, MainWindow._fileControl.Backopen);
                        
                        session.SetDigitalPin(MainWindow._fileControl.Initpin, MainWindow._fileControl.Initopen);
                        session.SetDigitalPin(MainWindow._fileControl.Frontpin, MainWindow._fileControl.Frontopen);
                    }
                }
            }             
            // Each request has the form "<Raspiurl>/<pin>/<value>"; for example, Frontpin 5 and
            // Frontopen 1 give "<Raspiurl>/5/1". The requests are sent in order (front, top, back,
            // init) and each one is awaited. GetAsync does not throw on an error status code, so
            // only transport failures reach the catch. The green light icon is set only on this
            // path.
            if (MainWindow._fileControl.RaspiActive == true)
            {
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Frontpin.ToString() + "/" + MainWindow._fileControl.Frontopen.ToString()));
                }
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Toppin.ToString() + "/" + MainWindow._fileControl.Topopen.ToString()));
                }
                if (MainWindow._helper.SelectedMenu!=(int)SELECTED.Biometric)
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Backpin.ToString() + "/" + MainWindow._fileControl.Backopen.ToString()));
                }
                
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Initpin.ToString() + "/" + MainWindow._fileControl.Initopen.ToString()));
                }
                
                // After an await, the method may continue on a different thread, so the icon is
                // updated through CheckAccess.
                if (!this.CheckAccess()) 
                    this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => MainWindow._lightIcon.Source = MainWindow._fileControl.GreenLight));
                else
                    MainWindow._lightIcon.Source = MainWindow._fileControl.GreenLight;
            }  
        }
        catch (Exception ex)
        {
            // Logs the failure, sends a Log.SendTelegram notice tagged with DeviceName, and shows
            // the red light icon.
            Log.Write(LOG_TYPE.ARDUINO_ERROR, "Fonksiyon: Camera.cs:LightOn, Hata: " + ex.Message);
            Log.SendTelegram(MainWindow._fileControl.DeviceName, "Işık açılmadı.");

            if (!this.CheckAccess()) 
                    this.Dispatcher.Invoke(new Func<System.Windows.Media.ImageSource>(() => MainWindow._lightIcon.Source = MainWindow._fileControl.RedLight));
                else
                    MainWindow._lightIcon.Source = MainWindow._fileControl.RedLight;                    
        } 
    }
    /// <summary>
    /// Mirror of LightOn using the close values. It closes the back pin in every mode, including
    /// Biometric, and never changes the light icon. Errors are logged and reported, as in LightOn.
    /// </summary>
    public async void LightOff()
    {
        try
        {
            if (MainWindow._fileControl.ArduinoActive == true)
            {
                ISerialConnection _connection = GetConnection(); 
                if (_connection != null)
                { 
                    using (var session = new ArduinoSession(_connection))
                    {
                        session.GetFirmware();
                        session.GetProtocolVersion();
                        session.SetDigitalPinMode(MainWindow._fileControl.Toppin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Backpin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Initpin, PinMode.PwmOutput);
                        session.SetDigitalPinMode(MainWindow._fileControl.Frontpin, PinMode.PwmOutput);
                        session.SetDigitalPin(MainWindow._fileControl.Toppin, MainWindow._fileControl.Topclose);
                        session.SetDigitalPin(MainWindow._fileControl.Backpin, MainWindow._fileControl.Backclose);
                        session.SetDigitalPin(MainWindow._fileControl.Initpin, MainWindow._fileControl.Initclose);
                        session.SetDigitalPin(MainWindow._fileControl.Frontpin, MainWindow._fileControl.Frontclose);
                    }
                }
            }
            if (MainWindow._fileControl.RaspiActive == true)
            {
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Frontpin.ToString() + "/" + MainWindow._fileControl.Frontclose.ToString()));
                }
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Toppin.ToString() + "/" + MainWindow._fileControl.Topclose.ToString()));
                }
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Backpin.ToString() + "/" + MainWindow._fileControl.Backclose.ToString()));
                }
                using (var client = new HttpClient())
                {
                    await client.GetAsync(new Uri(MainWindow._fileControl.Raspiurl + "/" + MainWindow._fileControl.Initpin.ToString() + "/" + MainWindow._fileControl.Initclose.ToString()));
                } 
            }  
        }
        catch (Exception ex)
        {       
            Log.Write(LOG_TYPE.ARDUINO_ERROR, "Fonksiyon: Camera.cs:LightOff, Hata: " + ex.Message);  
            Log.SendTelegram(MainWindow._fileControl.DeviceName, "Işık kapatılamadı.");
        }
    }
    /// <summary>
    /// Starts a capture round. Popcorn with a locked theme goes to PAPER instead. Otherwise the
    /// controls and counter are disabled, the user is told to look at the camera, and a worker
    /// thread counts down the mode's capture time in seconds before shooting. Controls are
    /// re-enabled later by DownloadReady or by an error path.
    /// </summary>
    private void Capture(object sender, System.Windows.Input.MouseEventArgs e)
    {
        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn && FunnyList.SelectedIndex>0) 
        {
            MainWindow._helper.Open(MENU.PAPER,false,true,"",false);
            return;
        } 

        CaptureStatus(false);

        MainWindow._fileControl.CounterActive = false;
        MessageTop.Text = MainWindow._language.LookCamera;
        MessageTop.Visibility = Visibility.Visible;
        this.Printer.Visibility = Visibility.Hidden;
        // In Fotoroll the captured strip stays visible while its shots arrive. Other modes hide
        // the previous photo and overlay.
        if (MainWindow._helper.SelectedMenu != (int)SELECTED.Fotoroll)
        {
            CapturedBorder.Visibility = Visibility.Hidden;
            Template_CapturedBorder.Visibility = Visibility.Hidden;
        }

        // Stays 0 if SelectedMenu matches none of the four modes, in which case the worker thread
        // shoots immediately.
        int _remaining = 0;
        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)           
            _remaining = MainWindow._fileControl.FunnyCaptureTime;
        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
            _remaining = MainWindow._fileControl.BiometricCaptureTime;
        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
            _remaining = MainWindow._fileControl.PopcornCaptureTime;
        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
            _remaining = MainWindow._fileControl.FotorollCaptureTime;

        Counter.Text = _remaining.ToString();
        Counter.Visibility = Visibility.Visible;

        // Clearing here lets the Fotoroll count in DownloadReady start from zero for each round.
        if (CapturedPhotoPathList.Count > 0)
            CapturedPhotoPathList.Clear();

        Player.Kamera();

        // On this new thread CheckAccess is always false, so the Invoke branches are the ones
        // taken. The lambda captures _remaining and counts it down.
        new Thread(() =>
        {
            // With a capture time of 3, the counter shows 3, 2 and 1 for one second each, and the
            // shot is taken about three seconds after the press.
            while(_remaining > 0)
            {
                if (!this.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Func<System.String>(() => Counter.Text = _remaining.ToString()));
                    this.Dispatcher.Invoke(new Func<Visibility>(() => Counter.Visibility = Visibility.Visible));
                } 
                else
                {
                    Counter.Text = _remaining.ToString();
                    Counter.Visibility = Visibility.Visible;
                }                

                _remaining--;
                Thread.Sleep(1000);
            }
            try 
            {
                // Funny, Popcorn and Biometric take a single asynchronous shot. Fotoroll takes
                // three blocking shots 1250 ms apart, each producing its own DownloadReady call,
                // and the third of these builds the strip.
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny || MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn || MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                    MainCamera.TakePhotoAsync();
                
                if (MainWindow._helper.SelectedMenu == (int)SELECTED.Fotoroll)
                {
                    for (int i = 0; i < 3; i++)
                    {	
                        MainCamera.TakePhoto();
                        Thread.Sleep(1250);
                    }
                }                  

                // Only the counter is hidden here. The controls stay disabled until DownloadReady
                // or an error handler re-enables them.
                if (!this.CheckAccess())
                    this.Dispatcher.Invoke(new Func<Visibility>(() => Counter.Visibility = Visibility.Hidden));
                else
                    Counter.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                Thread.Sleep(1000);
                CaptureStatus(true);
                if (!this.CheckAccess())             
                    this.Dispatcher.Invoke(new Func<System.String>(() => Message.Text = MainWindow._language.CameraTryAgain));    
                else
                    Message.Text = MainWindow._language.CameraTryAgain;    

                Log.Write(LOG_TYPE.CAMERA_ERROR, "Fonksiyon: Camera.cs:Capture, Hata: " + ex.Message);
                MainWindow._fileControl.CounterActive = true;                 
            }
        }).Start();     
    }
    /// <summary>
    /// Depth-first search of the visual tree that returns the first ScrollViewer found, including o
    /// itself, or null when there is none, for example before the list's template has been applied.
    /// </summary>
    public DependencyObject GetScrollViewer(DependencyObject o)
    {
        if (o is ScrollViewer)
                                { return o; }

        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
        {
            var child = VisualTreeHelper.GetChild(o, i);

            var result = GetScrollViewer(child);
            if (result == null)
            {
                continue;
            }
            else
            {
                return result;
            }
        }
        return null;
    }
    private void Up(object sender, System.Windows.Input.MouseEventArgs e)
    {
        var scrollViewer = GetScrollViewer(FunnyList) as ScrollViewer;
        if (scrollViewer != null)
        {
            // Scrolls by 200 in the ScrollViewer's own offset units. The ScrollViewer keeps the
            // offset within its range, so scrolling past either end stops there. Down scrolls by
            // the same amount in the other direction.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 200);
        }
    }
    private void Down(object sender, System.Windows.Input.MouseEventArgs e)
    {
        var scrollViewer = GetScrollViewer(FunnyList) as ScrollViewer;
        if (scrollViewer != null)
        {
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 200);
        }
    }   

    /// <summary>
    /// Reports whether capture is currently allowed, as last set by CaptureStatus; it is false
    /// while a countdown or download is in progress. Reading IsEnabled requires the page's UI
    /// thread.
    /// </summary>
    public bool GetStatus()
    {
        return CaptureButton.IsEnabled;
    }
    
}
