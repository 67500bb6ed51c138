/*
 * Sets up one licensing object when the window opens, then lets the user initialize a license and
 * generate a locking code, which is shown and copied to the clipboard; failures appear in the
 * status label or a message box instead of propagating.
 */
using System.Windows;
using System;
using Talretec;

namespace InitLicenseAndLockCodeGen
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Stays null if construction throws, so later button clicks fail with a null reference
        /// that their own catch blocks report.
        /// </summary>
        private readonly TalretecSentinelCertification _talretecSentinelCertification;

        public MainWindow()
        {
            InitializeComponent();

            try
            {
                _talretecSentinelCertification = new TalretecSentinelCertification();
                LockingCodeLabel.Text = "";
            }
            catch (Exception ex)
            {
                LicenseStatusLabel.Content = ex.Message;
            }
        }

        private void InitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _talretecSentinelCertification.InitLicense();
                LicenseStatusLabel.Content = "Initialization succeed.";
            }
            catch (Exception ex)
            {
                LicenseStatusLabel.Content = ex.Message;
            }
        }

        private void GenerateButton_Click(object sender, RoutedEventArgs e)
        {
            try {
                LockingCodeLabel.Text = _talretecSentinelCertification.GetLockCode().ToString();
                // Copies the text just displayed, so clipboard and box match.
                Clipboard.SetText(LockingCodeLabel.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
