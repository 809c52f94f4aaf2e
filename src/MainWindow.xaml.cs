/*
 * Shows the licence state of the app's SyveLor in the LicenseInfo text and opens a FensaVik
 * dialog, owned by this window and modal, with that licence as its DataContext.
 */
using System.Windows;

namespace ValdeTra {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        public MainWindow() {
            InitializeComponent();
            // App.OnStartup creates m_License before it builds this window, and it must keep that
            // order or this first read meets a null licence.
            UpdateLicenseInfo();
        }

        public void UpdateLicenseInfo() {
            // The enum name loses its prefix, so eLicense_Active shows as "License: Active".
            LicenseInfo.Text = "License: " + ((App)Application.Current).m_License.licenseStatus.ToString().Replace("eLicense_", "");
        }

        private void License_Click(object sender, RoutedEventArgs e) {
            FensaVik licenseWindow = new FensaVik();
            licenseWindow.Owner = this;
            licenseWindow.DataContext = ((App)Application.Current).m_License;
            licenseWindow.ShowDialog();
        }
    }
}
