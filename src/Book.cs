using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace PhotoBook
{
    /// <summary>
    /// Shows the pictures of BookPath as a book whose pages turn. Sheet 0 shows page 0, the front
    /// cover, on the right; sheet k shows page 2k-1 on the left and page 2k on the right.
    /// </summary>
    public class Book : Canvas
    {
        #region properties
        public double top = 0;//trimmed off each picture, in pixels
        public double left = 0;
        public double bottom = 0;
        public double right = 0;
        public bool Flag = false;//left-hand pages swap left and right
        public double actualLeft = 0;//bleeds in millimetres, as typed in the Size dialog
        public double actualRight = 0;
        public double actualTop = 0;
        public double actualBottom = 0;
        public double bitmapWidth = 0;//pixel size of the first page's picture
        public double bitmapHeight = 0;
        private string bookPath;
        private IList<string> pages = new List<string>();
        private int currentSheet = 0;
        private bool bookPageFlipMode = true;
        private PageStatus status = PageStatus.None;
        private DispatcherTimer turnTimer = new DispatcherTimer();
        #endregion

        #region turn state
        private bool turnNext;//the right-hand page turns to the left
        private bool turnFromTop;
        private Point corner;//where the turning corner starts
        private Point target;//where it lies once the page has turned
        private Canvas frontLayer;
        private Canvas beneathLayer;
        private Canvas backLayer;
        private LinearGradientBrush beneathShading = new LinearGradientBrush(Color.FromArgb(0, 0, 0, 0), Color.FromArgb(0x80, 0, 0, 0), 0);
        private LinearGradientBrush backShading = new LinearGradientBrush(Color.FromArgb(0x60, 0, 0, 0), Color.FromArgb(0, 0, 0, 0), 0);
        private Point animationFrom;
        private Point animationTo;
        private DateTime animationStart;
        private double animationDuration;
        #endregion

        #region Constructor
        public Book()
        {
            Background = Brushes.Transparent;
            turnTimer.Interval = TimeSpan.FromMilliseconds(15);
            turnTimer.Tick += new EventHandler(turnTimer_Tick);
            BookPath = "temp";
        }
        #endregion

        #region public members
        //The book's folder under the program's folder; setting it reads the pages again
        public string BookPath
        {
            get { return bookPath; }
            set
            {
                bookPath = value;
                ImageCollection collection = new ImageCollection();
                collection.Location = AppDomain.CurrentDomain.BaseDirectory + bookPath;
                pages = collection.Images;
                CurrentSheetIndex = currentSheet;
            }
        }

        public int GetItemsCount()
        {
            return pages.Count;
        }

        public int CurrentSheetIndex
        {
            get { return currentSheet; }
            set
            {
                int sheet = Math.Max(0, Math.Min(value, GetItemsCount() / 2));
                bool changed = sheet != currentSheet;
                currentSheet = sheet;
                ShowSheet();
                if (changed) RaisePageTurnedEvent();
            }
        }

        //false: the window turns the book a quarter turn, so each picture turns a quarter back
        public bool BookPageFlipMode
        {
            get { return bookPageFlipMode; }
            set
            {
                bookPageFlipMode = value;
                ShowSheet();
            }
        }

        //Trims the pictures by these pixels; flag swaps left and right on the left-hand pages
        public void ChangePage(double top, double left, double bottom, double right, bool flag)
        {
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            Flag = flag;
            ShowSheet();
        }

        public void AnimateToNextPage(bool fromTop, int duration)
        {
            if (status != PageStatus.None || currentSheet >= GetItemsCount() / 2) return;
            BeginTurn(true, fromTop);
            Animate(PageStatus.TurnAnimation, corner, target, duration);
        }

        public void AnimateToPreviousPage(bool fromTop, int duration)
        {
            if (status != PageStatus.None || currentSheet <= 0) return;
            BeginTurn(false, fromTop);
            Animate(PageStatus.TurnAnimation, corner, target, duration);
        }

        /// <summary>
        ///  PageTurned Event: the current sheet has changed
        /// </summary>
        public static readonly RoutedEvent PageTurnedEvent = EventManager.RegisterRoutedEvent("PageTurned", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Book));
        public event RoutedEventHandler PageTurned
        {
            add { AddHandler(PageTurnedEvent, value); }
            remove { RemoveHandler(PageTurnedEvent, value); }
        }
        private void RaisePageTurnedEvent()
        {
            RoutedEventArgs p = new RoutedEventArgs(Book.PageTurnedEvent, this);
            RaiseEvent(p);
        }
        #endregion

        #region Mouse: drag a page by its outer corner
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (status != PageStatus.None) return;
            Point point = e.GetPosition(this);
            double cornerSize = Math.Min(ActualWidth / 2, ActualHeight) / 5;
            bool fromTop = point.Y <= cornerSize;
            if (!fromTop && point.Y < ActualHeight - cornerSize) return;
            if (point.X >= ActualWidth - cornerSize && currentSheet < GetItemsCount() / 2) BeginTurn(true, fromTop);
            else if (point.X <= cornerSize && currentSheet > 0) BeginTurn(false, fromTop);
            else return;
            status = PageStatus.Dragging;
            CaptureMouse();
            Fold(point);
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (status == PageStatus.Dragging) Fold(e.GetPosition(this));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (status != PageStatus.Dragging) return;
            ReleaseMouseCapture();
            Point point = e.GetPosition(this);
            // The page finishes its turn once its corner is past the spine, else it falls back.
            bool past = turnNext ? point.X < ActualWidth / 2 : point.X > ActualWidth / 2;
            Animate(PageStatus.DropAnimation, point, past ? target : corner, 300);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            ShowSheet();
        }
        #endregion

        #region Private Funtions
        //Stops any turn and shows the current sheet at rest
        private void ShowSheet()
        {
            turnTimer.Stop();
            ReleaseMouseCapture();
            status = PageStatus.None;
            Children.Clear();
            Children.Add(PageLayer(currentSheet, true));
            Children.Add(PageLayer(currentSheet, false));
        }

        //Lays out the pages of a turn: the page that stays, the page beneath, the turning page and its reverse
        private void BeginTurn(bool next, bool fromTop)
        {
            int sheet = currentSheet + (next ? 1 : -1);
            turnNext = next;
            turnFromTop = fromTop;
            corner = new Point(next ? ActualWidth : 0, fromTop ? 0 : ActualHeight);
            target = new Point(ActualWidth - corner.X, corner.Y);
            beneathLayer = PageLayer(sheet, !next);
            frontLayer = PageLayer(currentSheet, !next);
            backLayer = PageLayer(sheet, next);
            beneathLayer.Children.Add(Shadow(beneathShading));
            backLayer.Children.Add(Shadow(backShading));
            Children.Clear();
            Children.Add(PageLayer(currentSheet, next));
            Children.Add(beneathLayer);
            Children.Add(frontLayer);
            Children.Add(backLayer);
            Fold(corner);
        }

        private void Animate(PageStatus kind, Point from, Point to, int duration)
        {
            status = kind;
            animationFrom = from;
            animationTo = to;
            animationDuration = Math.Max(1, duration);
            animationStart = DateTime.Now;
            turnTimer.Start();
        }

        private void turnTimer_Tick(object sender, EventArgs e)
        {
            double progress = Math.Min(1, (DateTime.Now - animationStart).TotalMilliseconds / animationDuration);
            if (progress >= 1)
            {
                bool turned = animationTo == target;
                if (turned) currentSheet += turnNext ? 1 : -1;
                ShowSheet();
                if (turned) RaisePageTurnedEvent();
                return;
            }
            Point point = animationFrom + (animationTo - animationFrom) * progress;
            if (status == PageStatus.TurnAnimation)
            {
                // The corner rises while it crosses, so that the fold slants as a turning page's does.
                point.Y += (turnFromTop ? 1 : -1) * ActualHeight / 4 * Math.Sin(Math.PI * progress);
            }
            Fold(point);
        }

        //Folds the turning page so that its corner lies at point: the fold is the line halfway between
        private void Fold(Point point)
        {
            Vector normal = corner - point;
            double half = normal.Length / 2;
            if (half < 0.5)
            {
                frontLayer.Clip = null;
                beneathLayer.Clip = Geometry.Empty;
                backLayer.Clip = Geometry.Empty;
                return;
            }
            normal /= normal.Length;
            Point middle = point + normal * half;
            Rect turning = new Rect(turnNext ? ActualWidth / 2 : 0, 0, ActualWidth / 2, ActualHeight);
            frontLayer.Clip = Side(turning, middle, -normal);
            beneathLayer.Clip = Side(turning, middle, normal);
            // The part past the fold lies mirrored over the fold. Its reverse is the other page of
            // the next sheet, which lies mirrored over the spine, so that page is mirrored twice.
            double along = 2 * (middle.X * normal.X + middle.Y * normal.Y);
            Matrix reflection = new Matrix(1 - 2 * normal.X * normal.X, -2 * normal.X * normal.Y,
                -2 * normal.X * normal.Y, 1 - 2 * normal.Y * normal.Y, along * normal.X, along * normal.Y);
            Matrix spine = new Matrix(-1, 0, 0, 1, ActualWidth, 0);
            Geometry folded = Side(turning, middle, normal);
            folded.Transform = new MatrixTransform(spine);
            backLayer.Clip = folded;
            spine.Append(reflection);
            backLayer.RenderTransform = new MatrixTransform(spine);

            // The shading along the fold: x and y are where the fold meets the two edges at the corner.
            double x = half / Math.Max(Math.Abs(normal.X), 0.001);
            double y = half / Math.Max(Math.Abs(normal.Y), 0.001);
            double width = Math.Min(ActualWidth / 20, half / 2);
            double inner = (half - width) / half;
            Point start, end;
            // On the page beneath, the shadow runs from width inside the fold out to the fold.
            LinearGradientHelper.ComputePoints(ActualWidth, ActualHeight, x * inner, y * inner, width, 0, Origin(turnNext), out start, out end);
            beneathShading.StartPoint = start;
            beneathShading.EndPoint = end;
            // On the folded-back part, drawn before it is mirrored, it runs from the fold towards the corner.
            LinearGradientHelper.ComputePointsFromTop(ActualWidth, ActualHeight, x, y, width, 0, Origin(!turnNext), out start, out end);
            backShading.StartPoint = start;
            backShading.EndPoint = end;
        }

        //A shading over the whole book; its gradient points are relative to the book's size
        private Rectangle Shadow(Brush shading)
        {
            Rectangle shadow = new Rectangle();
            shadow.Width = ActualWidth;
            shadow.Height = ActualHeight;
            shadow.Fill = shading;
            return shadow;
        }

        private CornerOrigin Origin(bool atRight)
        {
            if (turnFromTop) return atRight ? CornerOrigin.TopRight : CornerOrigin.TopLeft;
            return atRight ? CornerOrigin.BottomRight : CornerOrigin.BottomLeft;
        }

        //The part of rect on the side of the line through point that direction points to
        private static Geometry Side(Rect rect, Point point, Vector direction)
        {
            double size = rect.Width + rect.Height + (point - rect.TopLeft).Length;
            RectangleGeometry halfPlane = new RectangleGeometry(new Rect(0, -size, size, 2 * size));
            halfPlane.Transform = new MatrixTransform(direction.X, direction.Y, -direction.Y, direction.X, point.X, point.Y);
            return new CombinedGeometry(GeometryCombineMode.Intersect, new RectangleGeometry(rect), halfPlane);
        }

        //A layer the size of the book holding one page of sheet, on its left or right half
        private Canvas PageLayer(int sheet, bool onLeft)
        {
            double pageWidth = ActualWidth / 2;
            double pageHeight = ActualHeight;
            Canvas layer = new Canvas();
            Canvas page = new Canvas();
            page.Width = pageWidth;
            page.Height = pageHeight;
            page.ClipToBounds = true;
            Canvas.SetLeft(page, onLeft ? 0 : pageWidth);
            layer.Children.Add(page);
            int index = onLeft ? 2 * sheet - 1 : 2 * sheet;
            if (index < 0 || index >= pages.Count) return layer;//blank page
            try
            {
                // The margins are cut from the picture as it stands, before any quarter turn.
                double cutLeft = onLeft && Flag ? right : left;
                double cutRight = onLeft && Flag ? left : right;
                Canvas picture = new Canvas();
                picture.Width = bookPageFlipMode ? pageWidth : pageHeight;
                picture.Height = bookPageFlipMode ? pageHeight : pageWidth;
                picture.ClipToBounds = true;
                Image image = new Image();
                image.Source = new BitmapImage(new Uri(pages[index]));
                image.Stretch = Stretch.Fill;
                image.Width = picture.Width + cutLeft + cutRight;
                image.Height = picture.Height + top + bottom;
                Canvas.SetLeft(image, -cutLeft);
                Canvas.SetTop(image, -top);
                picture.Children.Add(image);
                if (!bookPageFlipMode)
                {
                    // A quarter turn back, so that the picture stands upright in the turned book.
                    picture.RenderTransform = new MatrixTransform(0, -1, 1, 0, 0, pageHeight);
                }
                page.Children.Add(picture);
            }
            catch
            {
                // A picture that cannot be read leaves its page blank.
            }
            return layer;
        }
        #endregion
    }
}
