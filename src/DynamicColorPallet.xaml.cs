/*
 * Turns mouse input on the ImageRect element into six bubbling routed events that containers can
 * subscribe to by name. Setting PalletNo wires the mouse handlers to ImageRect. Each handler first
 * stores the pointer position relative to ImageRect in MousePos, then raises its event, so a
 * listener can read MousePos to get the point that triggered it. A right click also steps Position
 * by 20 before its event is raised.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace PhotoBook
{
    public partial class DynamicColorPallet : UserControl
    {
        /// <summary>
        /// Pointer position in ImageRect coordinates, refreshed by every handler just before it
        /// raises an event. It stays at (0, 0) until the first mouse event.
        /// </summary>
        private Point mousePos = new Point(0, 0);
        /// <summary>
        /// Right clicks cycle this through 0, 20, 40 … 240 and back to 0. The setter accepts any
        /// byte, so a value set from outside can start the cycle elsewhere.
        /// </summary>
        private byte position = 0;
        private byte[] array = new byte[256 * 256 * 3];      //intialize the array of depth 3-Bytes for RGB Color
        public DynamicColorPallet()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Listeners of the routed events read this inside their handlers to learn where the event
        /// happened.
        /// </summary>
        public Point MousePos
        {
            get { return mousePos; }
        }
        public byte Position
        {
            get { return position; }
            set { this.position = value; }
        }
        private int _PalletNo = 0;
        /// <summary>
        /// Values outside 1–6 become 0. The mouse events start only once this has been set; setting
        /// it again keeps one subscription of each handler.
        /// </summary>
        public int PalletNo
        {
            get
            { return _PalletNo; }
            set
            {
                if (value >= 1 && value <= 6)
                    _PalletNo = value;
                else
                    _PalletNo = 0;
                // Runs for every assignment, including ones that store 0, so the handlers are
                // attached even when the value is out of range.
                CreatePng();
            }
        }

        /// <summary>
        /// Removes each handler before adding it again. Removing a delegate that was never added
        /// does nothing, so the first call just subscribes, and later calls still leave one
        /// subscription per event instead of firing a handler twice per mouse action.
        /// </summary>
        private void CreatePng()
        {
            ImageRect.MouseMove -= new MouseEventHandler(this.BoxMM);
            ImageRect.MouseLeave -= new MouseEventHandler(this.BoxML);
            ImageRect.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(this.BoxMLU);
            ImageRect.MouseLeftButtonDown -= new MouseButtonEventHandler(this.BoxMLD);
            ImageRect.MouseRightButtonDown -= new MouseButtonEventHandler(this.BoxMRD);
            ImageRect.MouseMove += new MouseEventHandler(this.BoxMM);
            ImageRect.MouseLeave += new MouseEventHandler(this.BoxML);
            // This is the preview (tunnelling) event, so it runs before the bubbling
            // MouseLeftButtonUp and still fires when a bubbling handler marks the release as
            // handled.
            ImageRect.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.BoxMLU);
            ImageRect.MouseLeftButtonDown += new MouseButtonEventHandler(this.BoxMLD);
            ImageRect.MouseRightButtonDown += new MouseButtonEventHandler(this.BoxMRD);


        }

        private void BoxMM(object sender, MouseEventArgs e)
        {

            mousePos = Mouse.GetPosition(ImageRect);
            // A move with the left button held counts as a drag, and any other move raises the
            // plain move event, so exactly one of the two fires per MouseMove.
            if (e.LeftButton == MouseButtonState.Pressed)
                RaiseBoxMouseDragColorEvent();
            else
                RaiseBoxMouseMoveColorEvent();
        }

        private void BoxML(object sender, MouseEventArgs e)
        {
            mousePos = Mouse.GetPosition(ImageRect);
            RaiseBoxMouseLeaveColorEvent();
        }

        private void BoxMLU(object sender, MouseButtonEventArgs e)
        {
            mousePos = Mouse.GetPosition(ImageRect);
            RaiseBoxMouseLeftButtonUpColorEvent();
        }

        private void BoxMLD(object sender, MouseButtonEventArgs e)
        {
            mousePos = Mouse.GetPosition(ImageRect);
            RaiseBoxMouseLeftButtonDownColorEvent();
        }
        private void BoxMRD(object sender, MouseButtonEventArgs e)
        {
            mousePos = Mouse.GetPosition(ImageRect);

            // The sum is computed in int so it cannot wrap inside a byte. From 240 the sum is 260,
            // which exceeds 255 and resets to 0, while 235 gives 255 and is kept. Convert.ToByte
            // therefore always receives a value from 0 to 255.
            int temp = Position + 20;
            if (temp > 255)
                temp = 0;
            Position = Convert.ToByte(temp);

            // Raised after Position changes, so handlers see the new value.
            RaiseBoxMouseRightButtonDownColorEvent();
        }


        /// <summary>
        ///  Mouse Drag Event
        /// </summary>
        public static readonly RoutedEvent BoxMouseDragColorEvent = EventManager.RegisterRoutedEvent("BoxMouseDragColor", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DynamicColorPallet));
        /// <summary>
        /// The wrapper forwards to AddHandler and RemoveHandler, so subscribers from XAML and from
        /// code attach to the same routed event. The other five events follow the same pattern.
        /// </summary>
        public event RoutedEventHandler BoxMouseDragColor
        {
            add { AddHandler(BoxMouseDragColorEvent, value); }
            remove { RemoveHandler(BoxMouseDragColorEvent, value); }
        }
        private void RaiseBoxMouseDragColorEvent()
        {
            // The control is passed as the source, so a container listening higher up can tell
            // which pallet raised the event.
            RoutedEventArgs p = new RoutedEventArgs(DynamicColorPallet.BoxMouseDragColorEvent, this);
            RaiseEvent(p);
        }


        /// <summary>
        ///  Mouse Move Event
        /// </summary>
        public static readonly RoutedEvent BoxMouseMoveColorEvent = EventManager.RegisterRoutedEvent("BoxMouseMoveColor", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DynamicColorPallet));
        public event RoutedEventHandler BoxMouseMoveColor
        {
            add { AddHandler(BoxMouseMoveColorEvent, value); }
            remove { RemoveHandler(BoxMouseMoveColorEvent, value); }
        }
        private void RaiseBoxMouseMoveColorEvent()
        {
            RoutedEventArgs p = new RoutedEventArgs(DynamicColorPallet.BoxMouseMoveColorEvent, this);
            RaiseEvent(p);
        }

        
        /// <summary>
        ///  Mouse Leave Event
        /// </summary>
        public static readonly RoutedEvent BoxMouseLeaveColorEvent = EventManager.RegisterRoutedEvent("BoxMouseLeaveColor", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DynamicColorPallet));
        public event RoutedEventHandler BoxMouseLeaveColor
        {
            add { AddHandler(BoxMouseLeaveColorEvent, value); }
            remove { RemoveHandler(BoxMouseLeaveColorEvent, value); }
        }
        private void RaiseBoxMouseLeaveColorEvent()
        {
            RoutedEventArgs p = new RoutedEventArgs(DynamicColorPallet.BoxMouseLeaveColorEvent, this);
            RaiseEvent(p);
        }


        /// <summary>
        ///  LeftMouseButtonUp Event
        /// </summary>
        public static readonly RoutedEvent BoxMouseLeftButtonUpColorEvent = EventManager.RegisterRoutedEvent("BoxMouseLeftButtonUpColor", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DynamicColorPallet));
        public event RoutedEventHandler BoxMouseLeftButtonUpColor
        {
            add { AddHandler(BoxMouseLeftButtonUpColorEvent, value); }
            remove { RemoveHandler(BoxMouseLeftButtonUpColorEvent, value); }
        }
        private void RaiseBoxMouseLeftButtonUpColorEvent()
        {
            RoutedEventArgs p = new RoutedEventArgs(DynamicColorPallet.BoxMouseLeftButtonUpColorEvent, this);
            RaiseEvent(p);
        }


        /// <summary>
        ///  LeftMouseButtonDown Event
        /// </summary>
        public static readonly RoutedEvent BoxMouseLeftButtonDownColorEvent = EventManager.RegisterRoutedEvent("BoxMouseLeftButtonDownColor", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DynamicColorPallet));
        public event RoutedEventHandler BoxMouseLeftButtonDownColor
        {
            add { AddHandler(BoxMouseLeftButtonDownColorEvent, value); }
            remove { RemoveHandler(BoxMouseLeftButtonDownColorEvent, value); }
        }
        private void RaiseBoxMouseLeftButtonDownColorEvent()
        {
            RoutedEventArgs p = new RoutedEventArgs(DynamicColorPallet.BoxMouseLeftButtonDownColorEvent, this);
            RaiseEvent(p);
        }


        /// <summary>
        ///  RightMouseButtonDown Event
        /// </summary>
        public static readonly RoutedEvent BoxMouseRightButtonDownColorEvent = EventManager.RegisterRoutedEvent("BoxMouseRightButtonDownColor", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DynamicColorPallet));
        public event RoutedEventHandler BoxMouseRightButtonDownColor
        {
            add { AddHandler(BoxMouseRightButtonDownColorEvent, value); }
            remove { RemoveHandler(BoxMouseRightButtonDownColorEvent, value); }
        }
        private void RaiseBoxMouseRightButtonDownColorEvent()
        {
            RoutedEventArgs p = new RoutedEventArgs(DynamicColorPallet.BoxMouseRightButtonDownColorEvent, this);
            RaiseEvent(p);
        }

    }
}
