/*
 * Code-behind for the spotlight dialog, which drives a SpotLightViewModel held in its DataContext.
 * Opening the window sends the app two messages through m_sc: a library object with
 * iControlledByLib 0 and a lamp object carrying the chosen lamp number. Closing it sends them back
 * in reverse order, with lamp ID -1 and flag 1. Reset, Revert and unit changes only alter the view
 * model or the settings and then ask the bindings to refresh. Only Save sends the lamp, after
 * which the window closes and the closing messages follow.
 */
using System;
using ValdeTra.Properties;
using RadWrapper;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Windows.Media;
using Telerik.Windows.Controls;
using System.ComponentModel;

namespace ValdeTra
{
    /// <summary>
    /// Interaction logic for SpotLightWindow.xaml
    /// </summary>
    public partial class SpotLightWindow : Window
    {
        App _mainApp;

        public App mainApp
        {
            get { return _mainApp; }
            set { _mainApp = value; }
        }
            
        public int              m_iActiveLight;
        public SpotLightData    m_originalData  = new SpotLightData();
        /// <summary>
        /// These two objects are built once and sent again from OnWindowClosing, so the opening and
        /// closing messages share the same instances.
        /// </summary>
        public SpotLightLibrary m_sdkLib        = new SpotLightLibrary();
        public SpotLightObject  m_lampObject    = new SpotLightObject();

        public SpotLightWindow(int iNumLight)
        {
            InitializeComponent();
            // mainApp is set only after InitializeComponent, so change events raised while the
            // XAML loads see it as null.
            this.mainApp = (App)Application.Current;
            this.NumLight.Value = iNumLight;
            // your display unit settings
            this.SystemComboBox.SelectedItem = Properties.Settings.Default.UseImperial ? Feet : Meters;
            
            // Hooking Closing here means every way of closing the window, including Save, sends
            // the release messages.
            this.Closing += new System.ComponentModel.CancelEventHandler(OnWindowClosing);
            m_sdkLib.iControlledByLib = 0;
            this.mainApp.m_sc.SetClientData(m_sdkLib);
            m_lampObject.iLampID = iNumLight;
            this.mainApp.m_sc.SetClientData(m_lampObject);
        }

        /// <summary>
        /// Mirrors the constructor in reverse: lamp ID -1 deselects the lamp first, then flag 1
        /// returns control to the add-on.
        /// </summary>
        public void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_lampObject.iLampID = -1;
            this.mainApp.m_sc.SetClientData(m_lampObject);
            m_sdkLib.iControlledByLib = 1;
            this.mainApp.m_sc.SetClientData(m_sdkLib);
        }

        private void color_ValueChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            // Skips changes fired during InitializeComponent, before the constructor has assigned
            // mainApp.
            if (this.mainApp == null)
                return;
            // The direct cast throws if DataContext is not a SpotLightViewModel, so DataContext
            // must be set before users edit values.
            var ctx = (SpotLightViewModel)this.DataContext;
            ctx.NotifyPropertyChanged(string.Empty);
        }

        private void doubleValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }
   
        private void Description_Changed(object sender, TextChangedEventArgs e)
        {
            var ctx = (SpotLightViewModel)this.DataContext;
            ctx.NotifyPropertyChanged(string.Empty);
        }

        private void object_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            if (RadMessageBox.Show(this, "Reset to default values. Are you sure?", "Confirmation", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                var Ctx = this.DataContext as SpotLightViewModel;
                // Only the view model is reset; the lamp keeps its values until Save.
                Ctx.ResetDatum();

                Ctx.NotifyPropertyChanged(string.Empty);
                }
        }

        private void RevertButton_Click(object sender, RoutedEventArgs e)
        {
            if (RadMessageBox.Show(this, "Revert to previous values. Are you sure?", "Confirmation", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                var Ctx = this.DataContext as SpotLightViewModel;
                // Restores the values held in m_originalData; whatever that field contains when
                // Revert is pressed is what the dialog shows.
                Ctx.CopyFromDatum(this.m_originalData);

                
                Ctx.NotifyPropertyChanged(string.Empty);
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var Ctx = (SpotLightViewModel)this.DataContext;
            // Save sends the lamp first. Close then fires OnWindowClosing, so the release messages
            // always follow the saved data.
            Ctx.Save();
            this.Close();
        }
        private void SystemComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The constructor sets SelectedItem before the window is loaded, which raises this
            // handler; the guard keeps that initial selection from rewriting the setting or
            // touching DataContext.
            if (IsLoaded)
            {
                var Ctx = (SpotLightViewModel)this.DataContext;
                // update your display unit settings whenever they're changed in the UI
                Properties.Settings.Default.UseImperial = ((RadComboBox)sender).SelectedItem == Feet;
                Ctx.NotifyPropertyChanged(string.Empty);
            }
        }
        private static Action EmptyDelegate = delegate() { };
    }

}
