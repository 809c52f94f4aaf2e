/*
 * Window for the license object (SyveLor) in its DataContext: the one button buys, activates or
 * deactivates depending on licenseStatus, and the window closes only when that call returns true.
 * Text typed into the box goes to OnSerialNumberEntered on every change, and closing the window
 * makes the owning MainWindow refresh its license info.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ValdeTra
{
    /// <summary>
    /// Interaction logic for LicenseWindow.xaml
    /// </summary>
    public partial class FensaVik : RadWindow
    {
        public FensaVik()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            SyveLor license = this.DataContext as SyveLor;

            // A license with no status or a blacklisted one goes to purchase; any status outside
            // the four listed leaves the window open.
            switch (license.licenseStatus) {
                case ELicenseStatus.eLicense_None:
                case ELicenseStatus.eLicense_Blacklisted:
                    if (license.OnPurchase())
                        this.Close();
                    break;
                case ELicenseStatus.eLicense_Inactive:
                    if (license.OnActivate(false))
                        this.Close();
                    break;
                case ELicenseStatus.eLicense_Active:
                    if (license.OnDeactivate(false))
                        this.Close();
                    break;
                default:
                    break;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e) {
            TextBox tb = sender as TextBox;
            SyveLor license = this.DataContext as SyveLor;

            license.OnSerialNumberEntered(tb.Text);
        }

        private void LicenseWindow_Closed(object sender, WindowClosedEventArgs e) {
            (this.Owner as MainWindow).UpdateLicenseInfo();
        }
    }
}
