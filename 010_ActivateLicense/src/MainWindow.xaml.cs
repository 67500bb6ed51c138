/*
 * Activates a license from a product key. Each edit to the key box re-checks its format, enabling
 * the activate button only for a well-formed key. A click registers the key against this machine's
 * lock select and lock code, writes the returned codes to a License file and shows success or
 * failure.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Text.RegularExpressions;
using Talretec;

namespace ActivateLicense
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        private static TalretecSentinelCertification _talretecSentinelCertification;

        public MainWindow()
        {
            InitializeComponent();

            // If construction throws, the error is shown and the window still opens.
            try { _talretecSentinelCertification = new TalretecSentinelCertification(); }
            catch (Exception e) { MessageBox.Show(e.Message, "Initialization Error"); }
        }

        private void ProductKeyTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            bool isValidProductKey = IsValidProductKey(ProductKeyTextBox.Text);

            ActivateButton.IsEnabled = isValidProductKey;
            WrongInputTextBox.Visibility = isValidProductKey ? Visibility.Collapsed : Visibility.Visible;
            // Hides the result of any earlier activation once the key is edited.
            MsgTextBox.Visibility = Visibility.Collapsed;
        }

        private bool IsValidProductKey(string key)
        {
            // Accepts an 8-4-4-4-12 hex-digit pattern in either case; the anchors reject
            // surrounding spaces or extra text.
            Regex regex = new Regex(@"^[a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12}$");
            return regex.IsMatch(key);
        }

        private void ActivateButton_Click(object sender, RoutedEventArgs e)
        {
            string productKey = ProductKeyTextBox.Text;
            // Uses the working directory, which may differ from the executable's folder.
            string path = Path.Combine(Directory.GetCurrentDirectory(), @"License");

            try
            {
                _talretecSentinelCertification.InitLicense();
                int lockSelect = _talretecSentinelCertification.GetLockSelect();
                string lockCode = _talretecSentinelCertification.GetLockCode();

                // Any exception here or in the write below ends in the single failure message.
                string allowCodes = TalretecSentinelCertification.RegisterLicense(productKey, lockCode, lockSelect);

                // 기존 파일이 있으면 덮어씌운다
                File.WriteAllText(path, allowCodes, Encoding.Default);

                MsgTextBox.Text = "License file successfully created.";
            }
            catch { MsgTextBox.Text = "Failed to activate and save the license."; }
            
            MsgTextBox.Visibility = Visibility.Visible;
        }
    }
}
