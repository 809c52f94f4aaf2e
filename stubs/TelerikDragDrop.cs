// Stand-in for the drag and drop of Telerik UI for WPF, which no registry here serves, built over
// WPF's own DragDrop. Written from its callers in src/.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.DragDrop {
    public interface IDragPayload {
        void SetData(string format, object value);
    }

    /// <summary>A payload over a data object; the same payload reaches the Drop and DragDropCompleted handlers.</summary>
    internal class DragPayload : IDragPayload {
        internal readonly DataObject Data = new DataObject();

        public void SetData(string format, object value) { Data.SetData(format, value); }
    }

    public static class DragDropPayloadManager {
        /// <summary>
        /// The dataConverter argument is ignored here, whereas Telerik's payload uses it to offer
        /// the data in further formats on request.
        /// </summary>
        public static IDragPayload GeneratePayload(object dataConverter) { return new DragPayload(); }

        public static object GetDataFromObject(object data, string format) {
            // Any object other than this stub's DragPayload throws InvalidCastException here,
            // while Telerik's GetDataFromObject also reads a WPF IDataObject.
            DataObject dataObject = ((DragPayload)data).Data;
            return dataObject.GetDataPresent(format) ? dataObject.GetData(format) : null;
        }

        public static void SetData(object data, string format, object value) { ((DragPayload)data).SetData(format, value); }
    }

    public class DragInitializeEventArgs : RoutedEventArgs {
        public DragInitializeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        public DragDropEffects AllowedEffects { get; set; }
        public object Data { get; set; }
    }

    public class DragEventArgs : RoutedEventArgs {
        public DragEventArgs(RoutedEvent routedEvent, object data) : base(routedEvent) { Data = data; }
        public object Data { get; private set; }
    }

    public class DragDropCompletedEventArgs : RoutedEventArgs {
        public DragDropCompletedEventArgs(RoutedEvent routedEvent, object data) : base(routedEvent) { Data = data; }
        public object Data { get; private set; }
    }

    /// <summary>
    /// A left-button drag past the system's drag distance on an element with AllowCapturedDrag raises
    /// DragInitialize there; when a handler sets Data, WPF's drag runs, the list it is dropped on gets
    /// Drop, and the element it started from gets DragDropCompleted, all with the same payload.
    /// </summary>
    public static class DragDropManager {
        public static readonly DependencyProperty AllowCapturedDragProperty = DependencyProperty.RegisterAttached(
            "AllowCapturedDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false, OnAllowCapturedDragChanged));

        public static bool GetAllowCapturedDrag(DependencyObject element) { return (bool)element.GetValue(AllowCapturedDragProperty); }
        public static void SetAllowCapturedDrag(DependencyObject element, bool value) { element.SetValue(AllowCapturedDragProperty, value); }

        private static readonly RoutedEvent DragInitializeEvent = EventManager.RegisterRoutedEvent(
            "DragInitialize", RoutingStrategy.Bubble, typeof(EventHandler<DragInitializeEventArgs>), typeof(DragDropManager));
        private static readonly RoutedEvent DragDropCompletedEvent = EventManager.RegisterRoutedEvent(
            "DragDropCompleted", RoutingStrategy.Bubble, typeof(EventHandler<DragDropCompletedEventArgs>), typeof(DragDropManager));

        private static Point? s_dragStart;
        private static DragPayload s_payload;

        public static void AddDragInitializeHandler(DependencyObject element, EventHandler<DragInitializeEventArgs> handler, bool handledEventsToo) {
            ((UIElement)element).AddHandler(DragInitializeEvent, handler, handledEventsToo);
        }

        public static void AddDragDropCompletedHandler(DependencyObject element, EventHandler<DragDropCompletedEventArgs> handler, bool handledEventsToo) {
            ((UIElement)element).AddHandler(DragDropCompletedEvent, handler, handledEventsToo);
        }

        public static void AddDropHandler(DependencyObject element, EventHandler<DragEventArgs> handler, bool handledEventsToo) {
            ((UIElement)element).AddHandler(System.Windows.DragDrop.DropEvent, new System.Windows.DragEventHandler((sender, e) => {
                DragEventArgs args = new DragEventArgs(e.RoutedEvent, s_payload);
                handler(sender, args);
                e.Handled |= args.Handled;
            }), handledEventsToo);
        }

        private static void OnAllowCapturedDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            UIElement element = (UIElement)d;
            element.PreviewMouseLeftButtonDown += (sender, args) => s_dragStart = args.GetPosition(null);
            element.PreviewMouseMove += OnMouseMove;
        }

        private static void OnMouseMove(object sender, MouseEventArgs e) {
            if (e.LeftButton != MouseButtonState.Pressed || s_dragStart == null)
                return;
            Vector moved = e.GetPosition(null) - s_dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            s_dragStart = null;

            UIElement element = (UIElement)sender;
            DragInitializeEventArgs init = new DragInitializeEventArgs(DragInitializeEvent, element);
            element.RaiseEvent(init);
            if (init.Data == null)
                return;
            s_payload = (DragPayload)init.Data;
            System.Windows.DragDrop.DoDragDrop(element, s_payload.Data, init.AllowedEffects);
            element.RaiseEvent(new DragDropCompletedEventArgs(DragDropCompletedEvent, s_payload));
            s_payload = null;
        }
    }
}

namespace Telerik.Windows.DragDrop.Behaviors {
    public class DragDropState {
        public IEnumerable DraggedItems { get; set; }
    }

    /// <summary>Only as far as src/'s GroupListBoxDragDropBehavior, which nothing attaches, needs to compile.</summary>
    public class ListBoxDragDropBehavior : DependencyObject {
        /// <summary>
        /// Here CanStartDrag and CanDrop answer true for any state, and Drop and DragDropCompleted
        /// do nothing, whereas Telerik's behavior checks the dragged items and moves them between
        /// the lists.
        /// </summary>
        public virtual bool CanStartDrag(DragDropState state) { return true; }
        public virtual bool CanDrop(DragDropState state) { return true; }
        public virtual void Drop(DragDropState state) { }
        public virtual void DragDropCompleted(DragDropState state) { }
    }
}
