/*
 * Window that creates one certification object at startup and, on each Generate click, shows its
 * lock code and copies that text to the clipboard, reporting any exception in a message box rather
 * than letting it escape.
 */
using System;
using System.Windows;
using Talretec;

namespace CreateLockingCode;

public partial class MainWindow
{
    private readonly TalretecSentinelCertification _talretecSentinelCertification;

    public MainWindow()
    {
        InitializeComponent();
        try
        {
            _talretecSentinelCertification = new TalretecSentinelCertification();
            LockingCodeLabel.Text = string.Empty;
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "Initialization Error");
        }
    }

    private void GenerateButton_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            LockingCodeLabel.Text = _talretecSentinelCertification.GetLockCode().ToString();
            // Copies from the label rather than calling GetLockCode again, so the clipboard holds
            // exactly the displayed code.
            Clipboard.SetText(LockingCodeLabel.Text);
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "Locking Code Generation Error");
        }
    }
}
