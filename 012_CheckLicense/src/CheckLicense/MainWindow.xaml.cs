/*
 * Checks a license file against the feature name and version shown in two text boxes, and displays
 * the result in the window. The constructor looks for a file named "License" in the current
 * working directory. If it exists, the window validates it at once and hides the button; otherwise
 * the button opens a file picker. Validation passes the path and both text box values to
 * CheckLicense. A zero result shows the expiry, and any other code is shown as an error looked up
 * on the same certification object.
 */
using Talretec;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace CheckLicense
{
    public partial class MainWindow : Window
    {
        TalretecSentinelCertification _talretecSentinelCertification;

        public MainWindow()
        {
            InitializeComponent();

            try
            {
                _talretecSentinelCertification = new TalretecSentinelCertification();

                FeatureNameTextBox.Text = "DRAMEZA_OFFICE_SDK";
                FeatureVersionTextBox.Text = "120";
                LicenseStatusLabel.Content = "No License";

                // This uses the process working directory rather than the executable's folder, so
                // the result depends on how the app is started. The file name has no extension.
                string licenseFilePath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "License");

                if (System.IO.File.Exists(licenseFilePath) == true)
                {
                    AuthenticationButton.Visibility = Visibility.Collapsed;
                    // The text boxes are filled before this call because ValidateLicenseFile reads
                    // the feature name and version from them.
                    ValidateLicenseFile(licenseFilePath);
                }
                else
                {
                    AuthenticationButton.Visibility = Visibility.Visible;
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, "Initialization Error");
            }
        }

        private void AuthenticationButton_Click(object sender, RoutedEventArgs e)
        {
            var d = new OpenFileDialog();
            d.Multiselect = false;
            d.Filter = "All Files(*.*)|*.*";

            var b = d.ShowDialog();
            // ShowDialog returns a nullable bool, and cancelling or closing gives false, so only a
            // confirmed selection gets validated.
            if (b == true)
            {
                ValidateLicenseFile(d.FileName);
            }
        }

        private void ValidateLicenseFile(string licenseFilePath)
        {
            try
            {
                int sntl_death_time = 0;

                // sntl_death_time receives the expiry, which UpdateLicenseStatus reads as seconds
                // since the Unix epoch in UTC.
                var stateEnum = _talretecSentinelCertification.CheckLicense(licenseFilePath, FeatureNameTextBox.Text, FeatureVersionTextBox.Text, "no-net", out sntl_death_time);

                if (stateEnum == 0)
                {
                    // Display license date.
                    UpdateLicenseStatus(sntl_death_time);
                }

                else
                {
                    DisplayLicenseError(stateEnum);
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, "License Validation Error");
            }
        }

        private void UpdateLicenseStatus(int deathTime)
        {
            // Clears any error text left from an earlier failed validation.
            LicenseErrorTitle.Text = "";
            LicenseErrorDesc.Text = "";

            // int.MaxValue is treated as a license with no expiry.
            if (deathTime == int.MaxValue)
            {
                LicenseStatusLabel.Content = "Never Expired";
            }
            else
            {
                DateTime dt = System.DateTime.Now;
                DateTime deathDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                deathDateTime = deathDateTime.AddSeconds(deathTime);
                var localDateTime = deathDateTime.ToLocalTime();
                // For example, an expiry 10 days and 5 hours ahead gives Days = 10, shown as "...
                // / 10 days remained.". A negative span, even one of only seconds, shows
                // "Expired".
                TimeSpan elapsedDate = localDateTime - dt;
                if (elapsedDate < TimeSpan.Zero)
                {
                    LicenseStatusLabel.Content = "Expired";
                }
                else
                {
                    LicenseStatusLabel.Content = string.Format("{0} / {1} days remained.", localDateTime, elapsedDate.Days);
                }
            }
        }

        private void DisplayLicenseError(int errorCode)
        {
            // Looks up the title and description pair for the code. If the lookup fails, the
            // caller's catch shows the exception in a message box.
            var m = _talretecSentinelCertification.sntl_status_code_dict[errorCode];
            var t1 = m.Item1;
            var t2 = m.Item2;

            LicenseErrorTitle.Text = t1;
            LicenseErrorDesc.Text = t2;        

            // The label keeps the numeric code alongside the looked-up text.
            LicenseStatusLabel.Content = string.Format("License Error - {0}", errorCode);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
