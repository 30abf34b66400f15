/*
 * Shows a folder of page images as a page-flipping photo book in a window, with zoom, panning,
 * auto-play and a rotated layout. The constructor hooks the auto-play timer, records the base
 * directory and cuts a wide cover image into back cover, spine and front cover files before the
 * XAML loads. The Loaded handler reads the saved settings through XmlClass, sizes the book from
 * the first page image and the screen, then applies flip mode and background. bookWidth and
 * bookHeight hold the unrotated two-page size that the flip-mode callback and ChangeBookSize both
 * derive the displayed size from. Zoom changes the bookscale transform, and the navig rectangle
 * inside the navigation overlay is kept in step with the scroller's viewport through
 * UpdateNaviInfo.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO;
using PhotoBook.Properties;

namespace PhotoBook
{
    /// <summary>
    /// PhotoBookViewer: MiniScrapBook Application for Viewing Images
    /// Xml: 
    /// -choice            --Set In PhotoBook
    /// -firstcolor     --Set In PhotoBook
    /// -secondcolor     --Set In PhotoBook
    /// </summary>
    public partial class PhotoBookViewer : Window
    {
        #region properties
        /// <summary>
        /// True means the next OnNavigation click shows the navigation overlay; false means it
        /// hides it.
        /// </summary>
        private bool nav = true;//Control Navigation
        /// <summary>
        /// Seconds between auto-play page turns; overwritten by ReadXml when the book loads and by
        /// the settings dialog.
        /// </summary>
        private int intervaltime = 5;//AutoPlay Time
        /// <summary>
        /// A single timer is reused for every auto-play run; its Tick handler is attached once in
        /// the constructor, so restarting never adds handlers.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();//Control Interval
        /// <summary>
        /// Screen point of the last accepted right-drag zoom step; each mouse move measures its
        /// vertical distance from here.
        /// </summary>
        private Point position;
        /// <summary>
        /// Last mouse point, relative to PhotoBook, during a navigation drag; moves are applied as
        /// deltas from it.
        /// </summary>
        private Point navigpos;
        /// <summary>
        /// Unrotated size of the open two-page book; these defaults stay only if the first page
        /// image cannot be read in the Loaded handler.
        /// </summary>
        private double bookWidth = 600.0;
        private double bookHeight = 400.0;
        private bool fullscreen = false;
        /// <summary>
        /// True while the auto-play timer is running; AutoPlay and timer_Tick both flip it.
        /// </summary>
        private bool stopplay = false;
        private bool ifmax = false;
        private string imagepath;
        private double firstrow_height;
        /// <summary>
        /// Timestamp of the previous title bar left click, used to detect a double click.
        /// </summary>
        private int timestamp = 0;
        private string path;
        /// <summary>
        /// Folder under the base directory that holds the page images; switched to "remotetemp" in
        /// the Loaded handler when this one does not exist.
        /// </summary>
        private string _bookpath = "temp";
        #endregion

        #region Constructor
        public PhotoBookViewer()
        {
            // Attached here only, so repeated AutoPlay calls reuse the same handler.
            timer.Tick += new EventHandler(timer_Tick);
            path = AppDomain.CurrentDomain.BaseDirectory;
            // Runs before InitializeComponent and touches only files, so it needs path set on the
            // line above but no controls.
            SplitImage();
            InitializeComponent();
            // The language dictionary is merged after the XAML has been loaded into this window.
            SetLanguageDictionary();
        }

        //Set languagedictionary according to the curculture info
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            // The culture name is matched exactly, so for example "en-GB" or "zh-TW" fall through
            // to the default English dictionary.
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.ToString())
            {
                case "en-US":
                    dict.Source = new Uri("..\\ImageResource\\ImageResource.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\ImageResource\\ImageResource.zh-CN.xaml", UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri("..\\ImageResource\\ImageResource.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }
        #endregion

        #region usercontrol properties

        /// <summary>
        /// Default is true, the unrotated layout; the changed callback runs only when the value
        /// actually changes, so setting true at load does not run it.
        /// </summary>
        public static DependencyProperty BookFlipModeProperty
            = DependencyProperty.Register
                ("BookFlipMode",
                 typeof(bool),
                 typeof(PhotoBookViewer),
                 new PropertyMetadata(true, OnBookFlipModeChanged));
                
        //Callback: Change the size of Book when BookFlipMode changed
        private static void OnBookFlipModeChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            // The callback is registered only for PhotoBookViewer, so the cast yields this window.
            PhotoBookViewer photobookviewer = source as PhotoBookViewer;
            bool value = (bool)args.NewValue;
            if (value)
            {
                #region verticalflip
                // Unrotated layout: the book takes its full two-page size and neither the book nor
                // the navigation overlay is rotated.
                photobookviewer.photoBook.BookPageFlipMode = true;
                photobookviewer.photoBook.Width = photobookviewer.bookWidth;
                photobookviewer.photoBook.Height = photobookviewer.bookHeight;
                photobookviewer.bookrotate.Angle = 0;
                // Forces a layout pass so the following calls see the new size rather than the old
                // one.
                photobookviewer.scroller.UpdateLayout();
                photobookviewer.navigationrotate.Angle = 0;
                photobookviewer.photoBook.ChangePage(photobookviewer.photoBook.top, photobookviewer.photoBook.left, photobookviewer.photoBook.bottom, photobookviewer.photoBook.right, photobookviewer.photoBook.Flag);
                // Shrinks the size just set by the book's current margins; see ChangeBookSize for
                // the arithmetic.
                photobookviewer.ChangeBookSize(photobookviewer.photoBook.left, photobookviewer.photoBook.right, photobookviewer.photoBook.top, photobookviewer.photoBook.bottom);
                photobookviewer.UpdateNaviInfo();
                #endregion
            }
            else
            {
                #region horizonflip
                // Width and height are swapped into a stacked form before the 90 degree rotation,
                // e.g. a 960x360 book (two 480x360 pages) becomes 720x480 and shows as 480 wide by
                // 720 tall, one page above the other.
                photobookviewer.photoBook.Width = photobookviewer.bookHeight * 2;
                photobookviewer.photoBook.Height = photobookviewer.bookWidth / 2;
                photobookviewer.UpdateLayout();
                photobookviewer.bookrotate.Angle = 90;
                photobookviewer.photoBook.BookPageFlipMode = false;
                // The navigation overlay is rotated with the book so its thumbnail keeps matching
                // the book's orientation.
                photobookviewer.navigationrotate.Angle = 90;
                photobookviewer.scroller.UpdateLayout();
                photobookviewer.photoBook.ChangePage(photobookviewer.photoBook.top, photobookviewer.photoBook.left, photobookviewer.photoBook.bottom, photobookviewer.photoBook.right, photobookviewer.photoBook.Flag);
                photobookviewer.ChangeBookSize(photobookviewer.photoBook.left, photobookviewer.photoBook.right, photobookviewer.photoBook.top, photobookviewer.photoBook.bottom);
                photobookviewer.UpdateNaviInfo();
                #endregion
            }
        }

        //Control the flipmode [horizontalflip<-->verticalflip]
        public bool BookFlipMode
        {
            get { return (bool)GetValue(BookFlipModeProperty); }
            set
            {
                // Setting the same value is skipped, so assigning the current mode never rebuilds
                // the layout.
                if (!GetValue(BookFlipModeProperty).Equals(value))
                {
                    SetValue(BookFlipModeProperty, value);
                }
            }
        }

        #endregion

        #region Usercontrol Event: KeyDown MouseDown Set Exit Show ZoomClick ZoomChange PageTurned PreViewMouseDown
        //Exit
        private void OnExit(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //FlipPage Event
        private void PhotoBook_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are compared by their name strings; Left and Down turn forward, Right and Up
            // turn back, each with 700 as the animation's second argument.
            switch (e.Key.ToString())
            {
                //next page
                case "Left":
                case "Down":
                case "Next":
                    photoBook.AnimateToNextPage(false, 700); break;

                //previous page
                case "Right":
                case "Up":
                case "PageUp":
                    photoBook.AnimateToPreviousPage(false, 700); break;

                case "Home":
                    photoBook.CurrentSheetIndex = 0;
                    break;

                case "End":
                    // Last sheet is the item count halved, e.g. 10 items give sheet 5; OnBackCover
                    // and photoBook_PageTurned use the same number.
                    photoBook.CurrentSheetIndex = photoBook.GetItemsCount() / 2;
                    break;
                default:
                    break;
            }
        }

        //Set
        private void OnSet(object sender, RoutedEventArgs e)
        {
            // The dialog is given the base directory; nothing changes unless it returns true.
            SetDate inputset = new SetDate(path);
            if (inputset.ShowDialog() == true)
            {
                intervaltime = inputset.Interval;
                // Goes through the property setter, so the book is relaid out only if the chosen
                // mode differs from the current one.
                BookFlipMode = inputset.FlipMode;
                imagepath = inputset.ImagePath;
                //modify xml info
                byte userchoose= inputset.UserChoose;
                XmlClass opxml = new XmlClass(path);
                // Saves the new settings so the next Loaded handler reads the same values back.
                opxml.ModifyXml(intervaltime,userchoose,inputset.FirstColor,inputset.SecondColor,BookFlipMode,imagepath);
                SetBackGround(userchoose, inputset.FirstColor, inputset.SecondColor, inputset.ImagePath);
            }
        }

        //WholeShow
        private void OnWholeShow(object sender, RoutedEventArgs e)
        {
            // Passes the current image folder, which may have been switched to "remotetemp" at
            // load.
            WholeBookView op = new WholeBookView(path,_bookpath);
            op.ShowDialog();
        }

        //Size
        private void OnSize(object sender, RoutedEventArgs e)
        {
            // The size dialog receives this window itself.
            WholeBookSize op = new WholeBookSize(this);
            op.ShowDialog();
        }

        //TitleBar DoubleClick->Maximized
        private void titlebar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Two left clicks less than 400 ms apart count as a double click and toggle between
            // maximized and normal.
            if (e.Timestamp - timestamp < 400)
            {
                ifmax = WindowState != WindowState.Maximized;
                if (ifmax) WindowState = WindowState.Maximized;
                else WindowState = WindowState.Normal;
                UpdateNaviInfo();
            }
            // Stored on every click, so a third quick click counts as a second double click.
            timestamp = e.Timestamp;
        }

        //FullScreen->Click
        private void OnFullScreen(object sender, RoutedEventArgs e)
        {
            // Entering hides the top row and title bar and collapses them to zero height; leaving
            // restores fixed 85 and 22 pixel heights. Both branches leave the window maximized.
            if (!fullscreen)
            {
                grid.Visibility = Visibility.Hidden;
                titlebar.Visibility = Visibility.Hidden;
                firstrow_height = grid.ActualHeight;
                firstrow.Height = new GridLength(0);
                titlebar.Height = 0;
                WindowState = WindowState.Maximized;
                fullscreenbutton.Content = Properties.Resources.QuitFullScreen;
                fullscreen = !fullscreen;
            }
            else
            {
                grid.Visibility = Visibility.Visible;
                titlebar.Visibility = Visibility.Visible;
                firstrow.Height = new GridLength(85, GridUnitType.Pixel);
                titlebar.Height = 22;
                WindowState = WindowState.Maximized;
                fullscreenbutton.Content = Properties.Resources.FullScreen;
                fullscreen = !fullscreen;
            }
            // The viewport size has changed, so the navigation thumbnail is recomputed.
            UpdateNaviInfo();
        }

        //OnNavigation
        private void OnNavigation(object sender, RoutedEventArgs e)
        {
            // With no pages the navigation toggle does nothing.
            if (photoBook.GetItemsCount() != 0)
            {
                if (nav)
                {
                    navigation.Visibility = Visibility.Visible;
                    navig.Visibility = Visibility.Visible;
                    nav = !nav;
                }
                else
                {
                    navigation.Visibility = Visibility.Hidden;
                    navig.Visibility = Visibility.Hidden;
                    nav = !nav;
                }
            }
        }
         /// <summary>
        /// Zoom
        /// </summary>
        private void OnZoom(object sender, RoutedEventArgs e)
        {
            zoomdate.Visibility = Visibility.Visible;
            // Index 3 is 100% in OnZoomPage's mapping: 3 * 0.25 + 0.25 = 1.0.
            zoomdate.SelectedIndex = 3;
        }

        //ZoomChanged
        private void OnZoomPage(object sender, RoutedEventArgs e)
        {
            int zoomchoice = zoomdate.SelectedIndex;
            // Indexes 0 to 11 map to 25% to 300% in 25% steps, e.g. index 7 gives 2.0; anything
            // else, such as -1 for no selection, is ignored.
            if (zoomchoice < 0 || zoomchoice > 11) return;
            double ratio = zoomchoice * 0.25 + 0.25;
            // Skips scaling when the bookscale transform is not set yet.
            if (bookscale == null) return;
            bookscale.ScaleX = ratio;
            bookscale.ScaleY = ratio;
            scroller.UpdateLayout();
            // After rescaling, the view is recentred in both directions before the thumbnail is
            // recomputed.
            scroller.ScrollToHorizontalOffset(scroller.ScrollableWidth / 2);
            scroller.ScrollToVerticalOffset(scroller.ScrollableHeight / 2);
            UpdateNaviInfo();
        }

        //zoompage by dragging
        private void OnRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starting point of a right-drag zoom, in screen coordinates.
            position = this.PointToScreen(Mouse.GetPosition(this.PhotoBook));
        }
        private void OnDragZoom(object sender, MouseEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Pressed)
            {
                //Zoom control
                Point relativelocation = this.PointToScreen(Mouse.GetPosition(this.PhotoBook));
                if (relativelocation == position) return;
                // Exponential scaling: dragging down 100 pixels multiplies the scale by e (about
                // 2.72), dragging up 50 pixels by about 0.61; successive moves multiply together
                // because position is updated.
                double v = relativelocation.Y - position.Y;
                double s = Math.Exp(v / 100);
                // A step that would leave the range 25% to 300% is dropped and position is not
                // updated, so the next move still measures from the old point.
                if (bookscale.ScaleX * s < 0.25 || bookscale.ScaleX * s > 3.0) return;
                bookscale.ScaleX *= s;
                bookscale.ScaleY *= s;
                dragzoom.IsSelected = true;
                // Shows the current scale as a percentage, e.g. 1.5 appears as "150%".
                dragzoom.SetValue(ContentControl.ContentProperty, bookscale.ScaleX.ToString("0%"));
                zoomdate.UpdateLayout();
                position = relativelocation;
                scroller.ScrollToHorizontalOffset(scroller.ScrollableWidth / 2);
                scroller.ScrollToVerticalOffset(scroller.ScrollableHeight / 2);
                UpdateNaviInfo();
            }
        }

        //Auto
        private void OnAuto(object sender, RoutedEventArgs e)
        {
            // The same call both starts and stops auto-play, depending on stopplay.
            AutoPlay(intervaltime);
        }

        //FrontCover
        private void OnFrontCover(object sender, RoutedEventArgs e)
        {
            photoBook.CurrentSheetIndex = 0;
        }

        //BackCover
        private void OnBackCover(object sender, RoutedEventArgs e)
        {
            photoBook.CurrentSheetIndex = photoBook.GetItemsCount() / 2;
        }

        //put pages forward
        private void OnPrevious(object sender, RoutedEventArgs e)
        {
            photoBook.AnimateToPreviousPage(false, 700);
        }

        //put pages onward
        private void OnNext(object sender, RoutedEventArgs e)
        {
            photoBook.AnimateToNextPage(false, 700);
        }

        //Go To
        private void GoTo_KeyDown(object sender, KeyEventArgs e)
        {
            string opkey = e.Key.ToString();
            // Only the Enter key triggers the jump.
            if (opkey.CompareTo("Return") == 0)
            {
                int gotonext;
                try
                {
                    // Non-numeric or out-of-range text makes the conversion throw; the box is
                    // cleared and nothing moves.
                    gotonext = Convert.ToInt32(page.Text);
                }
                catch
                {
                    page.Text = "";
                    return;
                }
                // Page numbers 0 to count-1 map to sheets as (n + 1) / 2: page 0 to sheet 0, pages
                // 1 and 2 to sheet 1, page 3 to sheet 2.
                if(gotonext>=0 && gotonext<photoBook.GetItemsCount())
                    photoBook.CurrentSheetIndex = (gotonext + 1) / 2;
                page.Text = "";
            }
        }
        #endregion

        #region AutoPlay or StopAutoPlay
        //param: interval (AutoPlay)->second
        public void AutoPlay(int interval)
        {
            if (!stopplay)
            {
                // Each start rewinds to the first sheet, then turns one page every interval
                // seconds.
                timer.Interval = new TimeSpan(0, 0, interval);
                photoBook.CurrentSheetIndex = 0;
                timer.Start();
                stopplay = !stopplay;
                autoturnbutton.Content = Properties.Resources.AutoTurnStop;
            }
            else
            {
                timer.Stop();
                stopplay = !stopplay;
                autoturnbutton.Content = Properties.Resources.AutoTurn;
            }
        }

        //Timer-> timer event
        private void timer_Tick(object sender, EventArgs e)
        {
            // Stops once the sheet reaches count/2 - 1, e.g. sheet 4 of 10 items; the turn below
            // still runs on that tick, bringing the book to the last sheet 5.
            if (photoBook.CurrentSheetIndex >= photoBook.GetItemsCount()/2-1)
            {
                timer.Stop();
                stopplay = !stopplay;
                autoturnbutton.Content = Properties.Resources.AutoTurn;
            }
            photoBook.AnimateToNextPage(false, 700);
        }
        #endregion

        #region Navigation Event
        //Navigation->MouseMove
        private void OnBeginNavig(object sender, MouseEventArgs e)
        {
            // Panning by dragging the thumbnail applies only while the left button is held and the
            // content is larger than the viewport.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (scroller.ScrollableWidth == 0 && scroller.ScrollableHeight == 0) return;
                Point relativelocation = Mouse.GetPosition(this.PhotoBook);
                double x = relativelocation.X - navigpos.X;
                double y = relativelocation.Y - navigpos.Y;
                double width = navigation.Width;
                double height = navigation.Height;
                // The thumbnail must stay inside the navigation area: X from navigationtranslate.X
                // to that plus the free width, Y from 20 to 20 plus the free height, matching the
                // 20 offset set in UpdateNaviInfo.
                if (trans.X + x <= width - navig.Width + navigationtranslate.X && trans.X + x >= navigationtranslate.X && trans.Y + y <= height - navig.Height + 20 && trans.Y + y >= 20)
                {
                    trans.X += x;
                    trans.Y += y;
                    navigpos = relativelocation;
                    // Thumbnail offset maps proportionally to scroll offset, e.g. 50 pixels into a
                    // 200 wide navigation area with a 1600 wide extent scrolls to 400.
                    scroller.ScrollToHorizontalOffset(scroller.ExtentWidth * (trans.X - navigationtranslate.X) / width);
                    scroller.ScrollToVerticalOffset(scroller.ExtentHeight * (trans.Y - 20) / height);
                }
                // Updated even when the move was refused, so a refused delta is discarded rather
                // than saved up.
                navigpos = relativelocation;
            }
        }

        //Navigation->MouseDown
        private void OnNavig(object sender, MouseButtonEventArgs e)
        {
            // Press point from which the first drag delta is measured.
            navigpos = Mouse.GetPosition(this.PhotoBook);
        }

        //Navigation->MouseUp
        private void navig_MouseUp(object sender, MouseButtonEventArgs e)
        {

        }
        #endregion

        #region PhotoBook Event
        //OnLoaded
        private void PhotoBook_Loaded(object sender, RoutedEventArgs e)
        {
            #region Initialization
            // Uses the "temp" image folder under the base directory, or "remotetemp" when that
            // folder is missing, and tells the book which one.
            DirectoryInfo dinfo = new DirectoryInfo(path + _bookpath);
            if (!dinfo.Exists)
            {
                _bookpath = "remotetemp";
                photoBook.BookPath = _bookpath;
            }
            XmlClass opxml = new XmlClass(path);
            Color op_firstcolor;
            Color op_secondcolor;
            bool flipmode;
            byte choose;
            string bpimagepath;
            // Overwrites intervaltime and supplies every other saved setting.
            opxml.ReadXml(out intervaltime, out choose, out op_firstcolor, out op_secondcolor, out flipmode, out bpimagepath);
            double screenheight = SystemParameters.PrimaryScreenHeight;
            double screenwidth = SystemParameters.PrimaryScreenWidth;
            try
            {
                // The first page image sets the book's aspect ratio: two pages side by side,
                // scaled to 60% of screen height and capped at 80% of screen width. E.g. 800x600
                // pages give a ratio of 2.667; on a 1920x1080 screen the width 1728 exceeds 1536,
                // so the book becomes 1536x576.
                BitmapImage firstimage = new BitmapImage(new System.Uri(path + _bookpath + "\\0001.jpg", UriKind.RelativeOrAbsolute));
                photoBook.bitmapWidth = firstimage.PixelWidth;
                photoBook.bitmapHeight = firstimage.PixelHeight;
                // A zero-sized image keeps the 600x400 defaults; a missing or unreadable one
                // throws and the empty catch keeps them too.
                if (firstimage.PixelWidth != 0 && firstimage.PixelHeight != 0)
                {
                    bookWidth = firstimage.PixelWidth * 2;
                    bookHeight = firstimage.PixelHeight;
                    double whratio = bookWidth / bookHeight;
                    bookHeight = screenheight * 0.6;
                    bookWidth = bookHeight * whratio;
                    if (bookWidth > screenwidth * 0.8)
                    {
                        bookWidth = screenwidth * 0.8;
                        bookHeight = bookWidth / whratio;
                    }
                    // Sizes the book directly, because setting BookFlipMode below runs no callback
                    // when the mode already matches.
                    if (flipmode)
                    {
                        photoBook.Width = bookWidth;
                        photoBook.Height = bookHeight;
                    }
                    else
                    {
                        photoBook.Width = bookHeight * 2;
                        photoBook.Height = bookWidth / 2;
                    }
                }
            }
            catch
            {

            }
            // Runs the layout callback only if the saved mode differs from the current value,
            // whose default is true.
            BookFlipMode = flipmode;
            SetBackGround(choose, op_firstcolor, op_secondcolor, bpimagepath);
            #endregion
        }

        //PageTurned
        private void photoBook_PageTurned(object sender, RoutedEventArgs e)
        {
            // Disables Next on the last sheet and Previous on the first; with no items count/2 is
            // 0, so the first branch wins and only Next is disabled.
            if (photoBook.CurrentSheetIndex == photoBook.GetItemsCount() / 2)
            {
                nextpage.IsEnabled = false;
                previouspage.IsEnabled = true;
            }
            else if (photoBook.CurrentSheetIndex == 0)
            {
                previouspage.IsEnabled = false;
                nextpage.IsEnabled = true;
            }
            else
            {
                previouspage.IsEnabled = true;
                nextpage.IsEnabled = true;
            }
        }
        #endregion

        #region Background Color
        //======================================================================
        #region Background For Backgroundcolor.xaml
        //mouse for dragging
        private void TitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove is started only while the left button is held.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        //Minimize window
        private void OnMin(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        //Maximize window
        private void OnMax(object sender, RoutedEventArgs e)
        {
            // Same maximize toggle as the title bar double click.
            ifmax = WindowState != WindowState.Maximized;
            if (ifmax) WindowState = WindowState.Maximized;
            else WindowState = WindowState.Normal;
            UpdateNaviInfo();
        }
    
        /// <summary>
        /// Choice 1 sets both named colours to fcolor and choice 2 sets them to fcolor and scolor,
        /// both then applying Appbackcolor; 3 uses the image at imagepath; other values leave the
        /// background unchanged.
        /// </summary>
        private void SetBackGround(byte userchoose, Color fcolor, Color scolor, string imagepath)
        {
            switch (userchoose)
            {
                case 1:
                    firstcolor.Color = fcolor;
                    secondcolor.Color = fcolor;
                    this.Background = Appbackcolor;
                    break;
                case 2:
                    firstcolor.Color = fcolor;
                    secondcolor.Color = scolor;
                    this.Background = Appbackcolor;
                    break;
                case 3:
                    ImageBrush imagebrush = new ImageBrush();
                    BitmapImage imagesource;
                    try
                    {
                        imagesource = new BitmapImage(new System.Uri(imagepath, UriKind.RelativeOrAbsolute));
                        imagebrush.ImageSource = imagesource;
                        // Images under 100 units on both sides are tiled at 80% of their size,
                        // e.g. 60x40 repeats in 48x32 tiles; larger ones use the brush's default
                        // fill.
                        if (imagesource.Width < 100 && imagesource.Height < 100)
                        {
                            imagebrush.TileMode = TileMode.Tile;
                            imagebrush.Stretch = Stretch.None;
                            imagebrush.ViewportUnits = BrushMappingMode.Absolute;
                            imagebrush.Viewport = new Rect(0, 0, Convert.ToInt16(imagesource.Width * 0.8), Convert.ToInt16(imagesource.Height * 0.8));
                        }
                        this.Background = imagebrush;
                    }
                    catch
                    {
                        // If the chosen image fails to load, Image//backcolor0.png under the base
                        // directory is used.
                        imagesource = new BitmapImage(new System.Uri(path + "Image//backcolor0.png", UriKind.RelativeOrAbsolute));
                        imagebrush.ImageSource = imagesource;
                        this.Background = imagebrush;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
        #endregion

        #region Private Functions
        //Update Navigation Info
        private void UpdateNaviInfo()
        {
            // The navigation overlay's size; navig is the rectangle inside it that stands for the
            // visible part of the book.
            double width = navigation.Width;
            double height = navigation.Height;
            this.scroller.UpdateLayout();
            // When scrolling is possible, the thumbnail is the overlay size times viewport over
            // extent, clamped to the overlay; e.g. a 200x150 overlay, 800x600 viewport and
            // 1600x1200 extent give 100x75. It is moved back to the 20,20 corner.
            if (scroller.ScrollableHeight != 0 || scroller.ScrollableWidth != 0)
            {
                trans.X = 20;
                trans.Y = 20;
                navig.Width = (scroller.ViewportWidth * width) / (scroller.ExtentWidth);
                navig.Height = scroller.ViewportHeight * height / scroller.ExtentHeight;
                navig.Width = navig.Width > width ? width : navig.Width;
                navig.Height = navig.Height > height ? height : navig.Height;
            }
            else
            {
                trans.X = 20;
                trans.Y = 20;
                // When everything fits, the thumbnail fills the whole overlay.
                navig.Width = width;
                navig.Height = height;
            }
            navig.UpdateLayout();
        }
        /// <summary>
        /// Cuts the wide cover spread temp\00000.jpg into three JPEGs using the page width of
        /// temp\0001.jpg: left part to the back cover, middle strip to the spine, right part to the
        /// front cover. Any failure, such as a missing file or a spread no wider than two pages, is
        /// swallowed.
        /// </summary>
        private void SplitImage()
        {
            string frontCoverPath = path + "Temp\\0000.jpg";
            string backCoverPath = path + "Temp\\bottom.jpg";
            string sidePath = path + "Image\\side.jpg";
            {
                try
                {
                    BitmapImage bitmap1 = new BitmapImage(new Uri(path + "temp\\0001.jpg"));
                    int bitmapWidth = bitmap1.PixelWidth;

                    BitmapImage bitmap = new BitmapImage(new Uri(path + "temp\\00000.jpg"));
                    int imageWidth = bitmap.PixelWidth;
                    int imageHeight = bitmap.PixelHeight;

                    // Spine width is whatever lies between the two pages, e.g. a 1650 pixel spread
                    // with 800 pixel pages gives 50.
                    int sideWidth = imageWidth - 2 * bitmap1.PixelWidth;

                    // Bytes per row of the whole spread, rounded up to a whole byte, e.g. 1650
                    // pixels at 32 bits gives 6600.
                    int stride = (imageWidth * bitmap.Format.BitsPerPixel + 7) / 8;
                    // One buffer, sized for the whole spread, is reused for all three crops; each
                    // crop keeps the full-spread stride, and BitmapSource.Create reads it back
                    // with that same stride.
                    byte[] pixels = new byte[imageHeight * stride];

                    Int32Rect leftRect = new Int32Rect(0, 0, bitmapWidth, imageHeight);
                    Int32Rect sideRect = new Int32Rect(bitmapWidth, 0, sideWidth, imageHeight);
                    Int32Rect rightRect = new Int32Rect(bitmapWidth + sideWidth, 0, bitmapWidth, imageHeight);
                    // The left page of the spread becomes the back cover.
                    bitmap.CopyPixels(leftRect, pixels, stride, 0);

                    BitmapSource source = BitmapSource.Create(bitmapWidth, imageHeight, 96, 96, bitmap.Format, null, pixels, stride);
                    JpegBitmapEncoder jpgen = new JpegBitmapEncoder();
                    jpgen.Frames.Add(BitmapFrame.Create(source));
                    // File.Create replaces any existing file of that name.
                    Stream stream = File.Create(backCoverPath);
                    using (stream)
                    {
                        jpgen.Save(stream);
                    }

                    // The middle strip becomes the spine image in the Image folder.
                    bitmap.CopyPixels(sideRect, pixels, stride, 0);
                    source = BitmapSource.Create(sideWidth, imageHeight, 96, 96, bitmap.Format, null, pixels, stride);
                    JpegBitmapEncoder encoder2 = new JpegBitmapEncoder();
                    encoder2.Frames.Add(BitmapFrame.Create(source));
                    stream = File.Create(sidePath);
                    using (stream)
                    {
                        encoder2.Save(stream);
                    }

                    // The right page of the spread becomes the front cover.
                    bitmap.CopyPixels(rightRect, pixels, stride, 0);
                    source = BitmapSource.Create(bitmapWidth, imageHeight, 96, 96, bitmap.Format, null, pixels, stride);
                    JpegBitmapEncoder encoder1 = new JpegBitmapEncoder();
                    encoder1.Frames.Add(BitmapFrame.Create(source));
                    stream = File.Create(frontCoverPath);
                    using (stream)
                    {
                        encoder1.Save(stream);
                    }
                }
                catch
                {
                    //do nothing
                }
            }
        }

        //Change Bookheight and Bookwidth 
        public void ChangeBookSize(double left,double right,double top,double bottom)
        {
            // Takes the book's margins off the base size. Unrotated, width loses left and right
            // twice and height loses top and bottom once, e.g. 1000x600 with all margins 10 gives
            // 960x580; rotated, the same sums are applied to the swapped dimensions.
            if (BookFlipMode)
            {
                photoBook.Width = bookWidth - 2 * (left + right);
                photoBook.Height = bookHeight- top - bottom;
            }
            else
            {
                photoBook.Width = bookHeight * 2 - 2 * (top + bottom);
                photoBook.Height = bookWidth / 2 - (left + right);
            }
            
        }
        #endregion
    }
}
