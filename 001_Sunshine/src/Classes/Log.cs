/*
 * Appends timestamped lines to per-category text files under the current user's roaming
 * ApplicationData folder, and sends alert or info messages to a Telegram chat chosen by the device
 * group. Init must run before the first Write so the category folders exist. Write takes the day
 * once, calls CreateDailyLogFile to make sure that day's file exists, then appends the message
 * followed by a semicolon and the current time. Most categories get one file per day named in
 * dd-MM-yyyy form, while CHANGE_PAPER always appends to a single change.txt. The two Telegram
 * methods share one bot client, built on first use.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Collections.Concurrent;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Telegram.Bot;
using Telegram.Bot.Types;
using Telegram.Bot.Types.ReplyMarkups;
using Telegram.Bot.Types.InlineQueryResults;
using static System.Net.Mime.MediaTypeNames;
using Sunshine.Classes;
using File = System.IO.File;

namespace Sunshine.Classes
{
    public static class Log
    {
        /// <summary>
        /// Root of every log folder; the other paths are combined from it when the class is first
        /// used. Static field initializers run in textual order, so each path must be declared
        /// after the path it is built from.
        /// </summary>
        static string _mainPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrafen/Log");

        static string _moneyPath = System.IO.Path.Combine(_mainPath, "Accounting/Money");
        /// <summary>
        /// Settable so popcorn money lines can go to another folder; Write reads this property and
        /// CreateDailyLogFile reads the same backing field, so both always agree. Init only creates
        /// the folder that is current when it runs, so a path set afterwards has to exist already.
        /// </summary>
        public static string PopcornMoneyPath { get => _popcornMoneyPath; set => _popcornMoneyPath = value; }
        static string _popcornMoneyPath = System.IO.Path.Combine(_mainPath, "Accounting/PopcornMoney");

        static string _barcodePath = System.IO.Path.Combine(_mainPath, "Accounting/Barcode");
        static string _gatewayPath = System.IO.Path.Combine(_mainPath, "Accounting/Gateway");
        static string _creditCardPath = System.IO.Path.Combine(_mainPath, "Accounting/CreditCard");
        static string _printerErrorPath = System.IO.Path.Combine(_mainPath, "Error/Printer");
        static string _validatorErrorPath = System.IO.Path.Combine(_mainPath, "Error/Validator");
        static string _arduinoErrorPath = System.IO.Path.Combine(_mainPath, "Error/Arduino");
        static string _cameraErrorPath = System.IO.Path.Combine(_mainPath, "Error/Camera");
        static string _systemErrorPath = System.IO.Path.Combine(_mainPath, "Error/System");
        static string _infoPath = System.IO.Path.Combine(_mainPath, "Info");
        static string _changePath = System.IO.Path.Combine(_mainPath, "Change");
        /// <summary>
        /// CHANGE_PAPER uses this fixed file instead of a dated one, so its lines keep accumulating
        /// across days.
        /// </summary>
        static string _changeLogFile = System.IO.Path.Combine(_changePath, "change.txt");

        static string _paperPath = System.IO.Path.Combine(_mainPath, "Paper");

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders, so the order of these
        /// checks does not matter. Calling Init again only skips folders that already exist. Init
        /// has no try block, so an IO error while creating a folder reaches the caller.
        /// </summary>
        public static void Init()
        {
            if (!Directory.Exists(_mainPath))
                Directory.CreateDirectory(_mainPath);

            if (!Directory.Exists(_moneyPath))
                Directory.CreateDirectory(_moneyPath);

            if (!Directory.Exists(_popcornMoneyPath))
                Directory.CreateDirectory(_popcornMoneyPath);

            if (!Directory.Exists(_barcodePath))
                Directory.CreateDirectory(_barcodePath);

            if (!Directory.Exists(_gatewayPath))
                Directory.CreateDirectory(_gatewayPath);
            if (!Directory.Exists(_creditCardPath))
                Directory.CreateDirectory(_creditCardPath);

            if (!Directory.Exists(_printerErrorPath))
                Directory.CreateDirectory(_printerErrorPath);

            if (!Directory.Exists(_validatorErrorPath))
                Directory.CreateDirectory(_validatorErrorPath);

            if (!Directory.Exists(_arduinoErrorPath))
                Directory.CreateDirectory(_arduinoErrorPath);
            if (!Directory.Exists(_cameraErrorPath))
                Directory.CreateDirectory(_cameraErrorPath);

            if (!Directory.Exists(_systemErrorPath))
                Directory.CreateDirectory(_systemErrorPath);

            if (!Directory.Exists(_infoPath))
                Directory.CreateDirectory(_infoPath);

            if (!Directory.Exists(_paperPath))
                Directory.CreateDirectory(_paperPath);

            if (!Directory.Exists(_changePath))
                Directory.CreateDirectory(_changePath);
        }

        /// <summary>
        /// Example: an INFO call on the 7th day of month 11 appends message;time to Info/07-11-
        /// followed by the four-digit year and .txt. The time after the semicolon is
        /// DateTime.Now.ToString(), so its format follows the current culture.
        /// </summary>
        public static void Write(LOG_TYPE _type, String message)
        {
            // Taken once and handed to CreateDailyLogFile, so both steps use the same file even if
            // midnight passes between them. The time written into the line is read again later and
            // can already fall on the next day.
            string day = DateTime.Now.ToString("dd-MM-yyyy");

            // Runs before the try, so an exception from creating the file, such as a missing
            // folder when Init has not run, reaches the caller. Errors while appending are
            // swallowed below.
            CreateDailyLogFile(_type, day);

            try
            {
                switch (_type)
                {
                    case LOG_TYPE.MONEY:
                        // The true argument opens the file in append mode. The writer is disposed
                        // after each line, so every call reopens the file and nothing stays
                        // buffered between calls.
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_moneyPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.POPCORNMONEY:
                        // Reads the settable property, which shares its field with the path that
                        // CreateDailyLogFile checks.
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(PopcornMoneyPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.BARCODE:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_barcodePath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.CREDIT_CARD:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_creditCardPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.GATEWAY:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_gatewayPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.PRINTER_ERROR:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_printerErrorPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.VALIDATOR_ERROR:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_validatorErrorPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.ARDUINO_ERROR:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_arduinoErrorPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.CAMERA_ERROR:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_cameraErrorPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.SYSTEM_ERROR:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_systemErrorPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.INFO:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_infoPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.CHANGE_PAPER:
                        // The day value is ignored here, and the line goes to the single change
                        // file.
                        using (StreamWriter s = new StreamWriter(_changeLogFile, true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    case LOG_TYPE.PAPER_INFO:
                        using (StreamWriter s = new StreamWriter(System.IO.Path.Combine(_paperPath, day.ToString() + ".txt"), true))
                        {
                            s.WriteLine(message + ";" + DateTime.Now.ToString());
                        }
                        break;
                    // A type with no case writes nothing and raises no error. A new LOG_TYPE needs
                    // a case here and another in CreateDailyLogFile.
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Public, so a caller can also create a day's file ahead of time. The day must be in the
        /// same dd-MM-yyyy text that Write passes, because it becomes the file name. File.Create
        /// returns an open stream, and it is closed at once so the append writer can open the file.
        /// </summary>
        public static void CreateDailyLogFile(LOG_TYPE _type, string day)
        {
            switch (_type)
            {
                case LOG_TYPE.MONEY:
                    if (!File.Exists(System.IO.Path.Combine(_moneyPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_moneyPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.POPCORNMONEY:
                    if (!File.Exists(System.IO.Path.Combine(_popcornMoneyPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_popcornMoneyPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.BARCODE:
                    if (!File.Exists(System.IO.Path.Combine(_barcodePath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_barcodePath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.CREDIT_CARD:
                    if (!File.Exists(System.IO.Path.Combine(_creditCardPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_creditCardPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.GATEWAY:
                    if (!File.Exists(System.IO.Path.Combine(_gatewayPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_gatewayPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.PRINTER_ERROR:
                    if (!File.Exists(System.IO.Path.Combine(_printerErrorPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_printerErrorPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.VALIDATOR_ERROR:
                    if (!File.Exists(System.IO.Path.Combine(_validatorErrorPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_validatorErrorPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.ARDUINO_ERROR:
                    if (!File.Exists(System.IO.Path.Combine(_arduinoErrorPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_arduinoErrorPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.CAMERA_ERROR:
                    if (!File.Exists(System.IO.Path.Combine(_cameraErrorPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_cameraErrorPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.SYSTEM_ERROR:
                    if (!File.Exists(System.IO.Path.Combine(_systemErrorPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_systemErrorPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.INFO:
                    if (!File.Exists(System.IO.Path.Combine(_infoPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_infoPath, day.ToString() + ".txt")).Close();
                    break;
                case LOG_TYPE.CHANGE_PAPER:
                    // Created only once; after that every CHANGE_PAPER line is appended to this
                    // same file whatever the day.
                    if (!File.Exists(_changeLogFile))
                        File.Create(_changeLogFile).Close();
                    break;
                case LOG_TYPE.PAPER_INFO:
                    if (!File.Exists(System.IO.Path.Combine(_paperPath, day.ToString() + ".txt")))
                        File.Create(System.IO.Path.Combine(_paperPath, day.ToString() + ".txt")).Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared by SendTelegram and SendInfoToTelegram. It is built the first time either one
        /// gets past its internet check, and reused afterwards.
        /// </summary>
        private static TelegramBotClient bot;
        /// <summary>
        /// async void, so callers cannot await it or observe its errors. Failures inside the try
        /// are written to the SYSTEM_ERROR log. Nothing is sent when the internet check fails or
        /// the device group matches none of the listed names.
        /// </summary>
        public static async void SendTelegram(string _device, string _message)
        {
            // When this check is false the alert is dropped, not queued. The check itself sits
            // outside the try.
            bool isConnected = MainWindow._helper.CheckInternet();
            if (isConnected)
                try
                {
                    // The client is built here, where a token it refuses is caught and logged.
                    if (bot == null) bot = new TelegramBotClient("<TELEGRAM_BOT_TOKEN>");
                    // HTML text with a bold header, then lines for device, message and the current
                    // local time. _device and _message are inserted exactly as given.
                    string Message = "<strong><strong>" +
                            " &#x1F4A5 &#x1F4A5 &#x1F4A5 HATA &#x1F4A5 &#x1F4A5 &#x1F4A5 " +
                            "</strong>\n" +
                            "</strong>\n" +
                            "<strong>CIHAZ : " + _device + " " + "</strong >\n" +
                            ("<strong>MESAJ: " + _message + " " + "</strong >\n") +
                            "<strong>TARIH :" + " " + DateTime.Now.ToString() + " " + "</strong >\n\n";

                    // Telegram Id bul
                    if (MainWindow._fileControl.Group == "Velvalin")
                    {
                        // The returned message is not used; awaiting it only lets a failed send
                        // reach the catch below.
                        Message message = await bot.SendMessage(
                            chatId: "<TELEGRAM_CHAT_ID_1>", Message, Telegram.Bot.Types.Enums.ParseMode.Html);
                    }
                    else if (MainWindow._fileControl.Group == "Dranolin")
                    {
                        Message message = await bot.SendMessage(
                            chatId: "<TELEGRAM_CHAT_ID_2>", Message, Telegram.Bot.Types.Enums.ParseMode.Html);
                    }
                    else if (MainWindow._fileControl.Group == "Iraq Visa" || MainWindow._fileControl.Group == "Middle East Visa" || MainWindow._fileControl.Group == "TR Visa")
                    {
                        // These three group names share one chat; any other group name sends
                        // nothing.
                        Message message = await bot.SendMessage(
                            chatId: "<TELEGRAM_CHAT_ID_3>", Message, Telegram.Bot.Types.Enums.ParseMode.Html);
                    }
                }
                catch (Exception ee)
                {
                    // The failure is only logged, and the alert is not retried.
                    Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Printer.cs:SendTelegram, Hata: " + ee.Message);
                }
        }

        /// <summary>
        /// Follows the same path as SendTelegram, with the same internet check, shared client,
        /// group-to-chat mapping and error logging. Only the header word differs.
        /// </summary>
        public static async void SendInfoToTelegram(string _device, string _message)
        {
            bool isConnected = MainWindow._helper.CheckInternet();
            if (isConnected)
                try
                {
                    // Reuses the client that SendTelegram may already have built.
                    if (bot == null) bot = new TelegramBotClient("<TELEGRAM_BOT_TOKEN>");
                    string Message = "<strong><strong>" +
                                " &#x1F4A5 &#x1F4A5 &#x1F4A5 BİLGİ &#x1F4A5 &#x1F4A5 &#x1F4A5 " +
                                "</strong>\n" +
                                "</strong>\n" +
                                "<strong>CIHAZ : " + _device + " " + "</strong >\n" +
                                ("<strong>MESAJ: " + _message + " " + "</strong >\n") +
                                "<strong>TARIH :" + " " + DateTime.Now.ToString() + " " + "</strong >\n\n";

                    // Telegram Id bul
                    if (MainWindow._fileControl.Group == "Velvalin")
                    {
                        Message message = await bot.SendMessage(
                            chatId: "<TELEGRAM_CHAT_ID_1>", Message, Telegram.Bot.Types.Enums.ParseMode.Html);
                    }
                    else if (MainWindow._fileControl.Group == "Dranolin")
                    {
                        Message message = await bot.SendMessage(
                            chatId: "<TELEGRAM_CHAT_ID_2>", Message, Telegram.Bot.Types.Enums.ParseMode.Html);
                    }
                    else if (MainWindow._fileControl.Group == "Iraq Visa" || MainWindow._fileControl.Group == "Middle East Visa" || MainWindow._fileControl.Group == "TR Visa")
                    {
                        Message message = await bot.SendMessage(
                            chatId: "<TELEGRAM_CHAT_ID_3>", Message, Telegram.Bot.Types.Enums.ParseMode.Html);
                    }
                }
                catch (Exception ee)
                {
                    Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Printer.cs:SendInfoToTelegram, Hata: " + ee.Message);
                }
        }


    }
}
