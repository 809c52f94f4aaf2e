// Stand-in for Telerik UI for WPF, which no registry here serves: each control derives from the WPF
// control that it resembles and adds only what src/ uses. Written from its callers in src/.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.DragDrop")]

namespace Telerik.Windows {
    public class RadRoutedEventArgs : RoutedEventArgs {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}

namespace Telerik.Windows.Controls {
    public class WindowClosedEventArgs : EventArgs { }

    /// <summary>A window whose Header is its title and whose Closed event hands a WindowClosedEventArgs.</summary>
    public class RadWindow : Window {
        public string Header {
            get { return Title; }
            set { Title = value; }
        }

        public new event EventHandler<WindowClosedEventArgs> Closed;

        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            if (Closed != null)
                Closed(this, new WindowClosedEventArgs());
        }
    }

    public class RadButton : Button { }
    public class RadToggleButton : ToggleButton { }
    public class RadSlider : Slider { }
    public class RadComboBox : ComboBox { }
    public class RadComboBoxItem : ComboBoxItem { }
    public class RadListBoxItem : ListBoxItem { }

    public class RadListBox : ListBox {
        protected override DependencyObject GetContainerForItemOverride() { return new RadListBoxItem(); }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadListBoxItem; }
    }

    /// <summary>A tile: the item is its header (through ItemTemplateSelector), its content and its DataContext.</summary>
    public class RadTileViewItem : GroupBox { }

    public class RadTileView : ItemsControl {
        public DataTemplate ContentTemplate { get; set; }

        public RadTileView() {
            // Hit-testable where no tile lies, so that its context menu opens there too.
            Background = Brushes.Transparent;
        }

        protected override DependencyObject GetContainerForItemOverride() { return new RadTileViewItem(); }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadTileViewItem; }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item) {
            base.PrepareContainerForItemOverride(element, item);
            RadTileViewItem tile = (RadTileViewItem)element;
            tile.Content = item;
            tile.ContentTemplate = ContentTemplate;
        }
    }

    public class RadMenuItem : MenuItem {
        public new event EventHandler<RadRoutedEventArgs> Click;

        protected override void OnClick() {
            base.OnClick();
            if (Click != null)
                Click(this, new RadRoutedEventArgs(MenuItem.ClickEvent, this));
        }
    }

    /// <summary>
    /// A context menu put on its element through the attached ContextMenu property. It records the
    /// element under the mouse before Opened is raised, and raises ItemClick for each clicked item.
    /// </summary>
    public class RadContextMenu : ContextMenu {
        public static new readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached(
            "ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, OnContextMenuChanged));

        public static RadContextMenu GetContextMenu(DependencyObject element) { return (RadContextMenu)element.GetValue(ContextMenuProperty); }
        public static void SetContextMenu(DependencyObject element, RadContextMenu value) { element.SetValue(ContextMenuProperty, value); }

        private DependencyObject m_clicked;

        public event EventHandler<RadRoutedEventArgs> ItemClick;

        public RadContextMenu() {
            AddHandler(MenuItem.ClickEvent, new RoutedEventHandler((sender, e) => {
                if (ItemClick != null)
                    ItemClick(this, new RadRoutedEventArgs(e.RoutedEvent, e.OriginalSource));
            }));
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((FrameworkElement)d).ContextMenu = (RadContextMenu)e.NewValue;
        }

        protected override void OnOpened(RoutedEventArgs e) {
            HitTestResult hit = VisualTreeHelper.HitTest(PlacementTarget, Mouse.GetPosition(PlacementTarget));
            m_clicked = hit != null ? hit.VisualHit : null;
            base.OnOpened(e);
        }

        /// <summary>The T at or above the element that was right-clicked when the menu opened.</summary>
        public T GetClickedElement<T>() where T : DependencyObject {
            return RadExtensions.SelfOrParentOfType<T>(m_clicked);
        }
    }

    public static class RadExtensions {
        /// <summary>The nearest visual ancestor of type T.</summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject {
            return SelfOrParentOfType<T>(VisualTreeHelper.GetParent(element));
        }

        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject {
            return element.ParentOfType<T>();
        }

        internal static T SelfOrParentOfType<T>(DependencyObject element) where T : DependencyObject {
            while (element != null && !(element is T))
                element = VisualTreeHelper.GetParent(element);
            return element as T;
        }
    }
}
