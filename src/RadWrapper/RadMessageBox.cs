using System.Windows;

namespace RadWrapper {
    /// <summary>Shows a WPF message box over its owner.</summary>
    public static class RadMessageBox {
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image) {
            return MessageBox.Show(owner, text, caption, button, image);
        }
    }
}
