/*
 * Collects an e-mail address on an on-screen keyboard page and mails the photo prepared for the
 * current menu to that address. When no photo has been stored yet, the constructor keeps the
 * keyboard disabled while a background thread asks PrinterHelper for the image of the selected
 * printer type. That thread stores the image's two paths in MainWindow._helper, and Send later
 * attaches LastMail. Send checks the address, calls SendToMail over SMTP, and reports the outcome
 * through MailInfo and the timer fields of MainWindow._fileControl. TextChangeHandler trims a
 * domain that is typed twice after an address.
 */
using Newtonsoft.Json;

using Rife.Keyboard;

using Sunshine.Classes;

using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;

using Path = System.IO.Path;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Sunshine
{
    /// <summary>
    /// Interaction logic for Mail.xaml
    /// </summary>
    public partial class Mail : Page
    {
        public Mail()
        {
            InitializeComponent();

            KeyboardText.Text = "";

            KeyboardText.Focus();

            MailInfo.Content = MainWindow._language.MailInfo;

            try
            {
                // An empty LastPrinted means no image has been stored yet, so one is produced
                // here; otherwise the stored image is reused and typing is allowed at once.
                if (String.IsNullOrEmpty(MainWindow._helper.LastPrinted))
                {
                    this.Keyboard.IsEnabled = false;

                    MailInfo.Content = MainWindow._language.PhotoReady;

                    PrinterHelper pHelper = new PrinterHelper();

                    // The image work runs off the UI thread. CheckAccess is false on this thread,
                    // so every control change from it goes through Dispatcher.Invoke.
                    new Thread(() =>
                    {
                        // Funny Printer
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Funny)
                        {
                            Tuple<String, string> pathMail = pHelper.FunnyPrePrintedImage();
                            
                            if (pathMail != null)
                            {
                                // Item1 is kept as LastPrinted and Item2 as LastMail, the file
                                // that Send attaches. The other branches store them the same way.
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                // Mail info
                                if (!this.CheckAccess())
                                    this.Dispatcher.Invoke(() => MailInfo.Content = MainWindow._language.MailInfo);
                                else
                                    MailInfo.Content = MainWindow._language.MailInfo;
                            }
                        }

                        // Phone Printer
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Phone)
                        {
                            // In the Funny, Phone and Popcorn branches a null result leaves
                            // PhotoReady on screen and LastMail unchanged.
                            Tuple<String, string> pathMail = pHelper.PhonePrePrintedImage();

                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                if (!this.CheckAccess())
                                    this.Dispatcher.Invoke(() =>
                                    {
                                        MailInfo.Content = MainWindow._language.MailInfo;
                                    });
                                else
                                    MailInfo.Content = MainWindow._language.MailInfo;
                            }
                        }

                        // Popcorn Printer
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Popcorn)
                        {
                            Tuple<String, string> pathMail = pHelper.PopcornPrePrintedImage();

                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                // Mail info
                                if (!this.CheckAccess())
                                    this.Dispatcher.Invoke(() =>
                                    {
                                        MailInfo.Content = MainWindow._language.MailInfo;
                                    });
                                else
                                    MailInfo.Content = MainWindow._language.MailInfo;
                            }
                        }

                        // Biometric Printer
                        if (MainWindow._helper.SelectedMenu == (int)SELECTED.Biometric)
                        {
                            // Only the biometric call takes an argument, the IsXMLActive flag, and
                            // only this branch reacts to a null result, by opening the INVALID
                            // page.
                            Tuple<String, string> pathMail = pHelper.BiometricPrePrintedImage(MainWindow._fileControl.IsXMLActive);

                            if (pathMail != null)
                            {
                                MainWindow._helper.LastPrinted = pathMail.Item1;
                                MainWindow._helper.LastMail = pathMail.Item2;

                                // Mail info
                                if (!this.CheckAccess())
                                    this.Dispatcher.Invoke(() => MailInfo.Content = MainWindow._language.MailInfo);
                                else
                                    MailInfo.Content = MainWindow._language.MailInfo;
                            }
                            else
                            {
                                if (!this.CheckAccess())
                                    this.Dispatcher.Invoke(() => MainWindow._helper.Open(MENU.INVALID, true, true, "", false));
                                else
                                    MainWindow._helper.Open(MENU.INVALID, true, true, "", false);
                            }
                        }

                        // Start keyboard input
                        if (!this.CheckAccess())
                            this.Dispatcher.Invoke(() => this.Keyboard.IsEnabled = true);
                        else
                            this.Keyboard.IsEnabled = true;

                    }).Start();
                }
                else
                {
                    // An image is already stored, so there is nothing to wait for.
                    this.Keyboard.IsEnabled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void Enter(object sender, KeyEventArgs e)
        {
            // Only the Return key sends. Player.Click runs only after Send returns, because
            // SendToMail waits for the send to finish.
            if (e.Key == Key.Return)
            {
                Send();
                Player.Click();
            }
        }

        private void Send()
        {
            // Every attempt first resets RemainingTime to WaitingTime and RemainingPage to 0. The
            // outcome below then overrides RemainingTime: 15 after any error, or 3 with
            // RemainingPage -1 after a successful send.
            MainWindow._fileControl.RemainingTime = MainWindow._fileControl.WaitingTime;
            MainWindow._fileControl.RemainingPage = 0;

            if (!String.IsNullOrEmpty(KeyboardText.Text))
            {
                // Check if email address.
                try
                {
                    // Building the MailAddress is the format check. A malformed address throws
                    // FormatException, which is shown as MailError2, and no send is attempted.
                    MailAddress mailAddress = new MailAddress(KeyboardText.Text);

                    // Send to server.
                    List<string> sendTo = new List<string>();
                    List<string> attachments = new List<string>();

                    sendTo.Add(mailAddress.ToString());
                    // There is one recipient and one attachment, the LastMail path stored when the
                    // image was prepared.
                    attachments.Add(MainWindow._helper.LastMail);

                    // SendToMail catches its own failures and returns false, so a refused or
                    // failed send shows MailError1 here. MailError3 covers other exceptions raised
                    // in this method.
                    bool isSent = SendToMail(sendTo, attachments, "Order From Velvalin", "Sent from Velvalin, image(s) on attachment.");

                    if (!isSent)
                    {
                        MailInfo.Content = MainWindow._language.MailError1;

                        MainWindow._fileControl.RemainingTime = 15;
                    }
                    else
                    {
                        MailInfo.Content = MainWindow._language.AlphaSendInfo;

                        // On success the entry field and the keyboard are hidden, leaving only the
                        // AlphaSendInfo message on screen.
                        KeyboardText.Visibility = Visibility.Hidden;
                        Keyboard.Visibility = Visibility.Hidden;

                        MainWindow._fileControl.RemainingTime = 3;
                        MainWindow._fileControl.RemainingPage = -1;
                    }
                }
                catch (ArgumentException ex)
                {
                    MailInfo.Content = MainWindow._language.MailError2;

                    MainWindow._fileControl.RemainingTime = 15;
                }
                catch (FormatException ex)
                {
                    MailInfo.Content = MainWindow._language.MailError2;

                    MainWindow._fileControl.RemainingTime = 15;
                }
                catch (Exception e)
                {
                    MailInfo.Content = MainWindow._language.MailError3;

                    MainWindow._fileControl.RemainingTime = 15;

                    Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: Send, Hata: " + e.Message);
                }
            }
            else
            {
                MailInfo.Content = MainWindow._language.MailError4;

                MainWindow._fileControl.RemainingTime = 15;
            }

            // The field is cleared after every attempt, valid or not, so a retry starts from
            // empty.
            KeyboardText.Text = "";
        }

        // Send mail function.
        private bool SendToMail(List<string> SendTo, List<string> Attachments, string sTitle, string sContent, bool isBodyHTML = false)
        {
            // Builds one message with each address in SendTo as a recipient and each path in
            // Attachments as a file attachment. It sends the message over an SSL SMTP connection
            // on port 587 with fixed account credentials. It returns true only if no step threw;
            // any exception is logged and returns false.
            try
            {
                using SmtpClient client = new SmtpClient();

                client.Port = 587;
                client.Host = "mail.velvalin.example";
                client.EnableSsl = true;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.UseDefaultCredentials = false;
                client.Credentials = new System.Net.NetworkCredential("mail@velvalin.example", "YOUR_SMTP_PASSWORD");

                using MailMessage mail = new MailMessage();

                mail.From = new MailAddress("mail@velvalin.example");

                foreach (string mailTo in SendTo)
                    mail.To.Add(mailTo);

                // Each Attachment opens its file by path. The using declaration on mail disposes
                // the message and its attachments when the try block ends, whether the send worked
                // or not.
                foreach (string file in Attachments)
                    mail.Attachments.Add(new Attachment(file));

                mail.Subject = sTitle;
                mail.IsBodyHtml = isBodyHTML;
                mail.Body = sContent;

                // The send is waited for, so a refused message or a failed connection reaches the
                // catch below and the user is told.
                client.Send(mail);

                return true;
            }
            catch (Exception e)
            {
                Log.Write(LOG_TYPE.SYSTEM_ERROR, "Fonksiyon: SendToMail, Hata: " + e.Message);

                return false;
            }
        }

        private void TextChangeHandler(object sender, TextChangedEventArgs args)
        {
            // If user writes GMAIL.COM after writing in keyboard autofill fills it too.
            string[] mailText = KeyboardText.Text.Split(new string[] { ".com" }, StringSplitOptions.None);

            if (mailText.Count() > 2)
            {
                string address = mailText[0].Split('@')[0] + mailText[1];

                KeyboardText.Text = address + ".com";
                // Setting Text raises this handler again, but the new text holds only one ".com",
                // so it stops there. The caret is moved to the end so typing continues after the
                // address.
                KeyboardText.SelectionStart = KeyboardText.Text.Length;
            }
        }
    }
}
