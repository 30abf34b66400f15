/*
 * Shows a photo book as a textured, scaled 3D model in a WPF window. OnLoaded reads display
 * settings from the XML at path and applies the background through SetBackGround. It then loads
 * the pages from path plus folder and puts the first page, the last page and the edge images on
 * dcp11 to dcp16. Next it scales cubescale to the page proportions, and only after all of this
 * does it make myViewport1 opaque. The other handlers drag, minimise, maximise and close the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Media.Media3D;
using System;
using System.Windows.Input;
using System.IO;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace PhotoBook
{
    public partial class WholeBookView : Window
    {
        public WholeBookView(string path, string folder)
        {
            this.path = path;
            this.folder = folder;
            InitializeComponent();
        }

        private string path;
        private string folder;
        /// <summary>
        /// Paths are built by plain concatenation, so path must end with a separator for path +
        /// "Image\\edge.png" and the page paths to resolve.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            XmlClass xmlc = new XmlClass(path);
            int interval;
            Color fcolor, scolor;
            bool flipmode;
            byte userchoose;
            string imagepath;
            xmlc.ReadXml(out interval, out userchoose, out fcolor, out scolor, out flipmode, out imagepath);

            SetBackGround(userchoose, fcolor, scolor, imagepath);


            collection = new ImageCollection();
            collection.Location = path + folder;
           // If there are fewer than two images, or no 0001.jpg, the method returns early and
           // myViewport1 never gets opacity 1.
           if (collection.Images.Count < 2) return;
            double ex = 1, ey = 1, ez = 1;
            if (!File.Exists(path + folder + "\\0001.jpg"))
            {
                return;
            }
            try {
                Uri backcoveruri = new Uri(path + "Image\\edge.png", UriKind.Absolute);
                BitmapImage backcoversideimage = new BitmapImage(backcoveruri);
                ImageBrush backcoversidebrush = new ImageBrush();
                backcoversidebrush.ImageSource = backcoversideimage;
                Uri firsturi = new Uri(path + folder + "\\0001.jpg", UriKind.Absolute);
                BitmapImage Imagefirst = new BitmapImage(firsturi);
                ImageBrush coverbrush = new ImageBrush();
                coverbrush.ImageSource = Imagefirst;
                dcp12.Background = coverbrush;
                dcp13.Background = backcoversidebrush;
                dcp14.Background = backcoversidebrush;
                dcp16.Background = backcoversidebrush;
                // The last image becomes the back, rotated 270 degrees, and side.jpg is rotated
                // 180 degrees before use.
                Uri lasturi = new Uri(System.IO.Path.Combine("file://", collection.Images[collection.Images.Count - 1]));
                BitmapImage Imagelast = new BitmapImage(lasturi);
                TransformedBitmap tblast = new TransformedBitmap();
                tblast.BeginInit();
                tblast.Source = Imagelast;
                RotateTransform rotate01 = new RotateTransform(270);
                tblast.Transform = rotate01;
                tblast.EndInit();
                ImageBrush backbrush = new ImageBrush();
                backbrush.ImageSource = tblast;
                Uri sideuri = new Uri(path + "Image\\side.jpg", UriKind.Absolute);
                BitmapImage sideimage = new BitmapImage(sideuri);
                TransformedBitmap tbbackcoverside = new TransformedBitmap();
                tbbackcoverside.BeginInit();
                tbbackcoverside.Source = sideimage;
                RotateTransform rotate02 = new RotateTransform(180);
                tbbackcoverside.Transform = rotate02;
                tbbackcoverside.EndInit();
                ImageBrush sidebrush = new ImageBrush();
                sidebrush.ImageSource = tbbackcoverside;
                dcp11.Background = backbrush;
                dcp15.Background = sidebrush;
              
                // The first page's width and height and the page count are divided by the largest
                // of the three, so the biggest becomes 1. A 1000 x 1500 first page with 50 pages
                // gives X 0.667, Y 0.033, Z 1. Page count sets Y and pixel height sets Z.
                ex = Imagefirst.PixelWidth;
                ez = Imagefirst.PixelHeight;
                ey = collection.Images.Count;
                //specify the 3 axis scales
                double max = Math.Max(ex, Math.Max(ey, ez));
                ex /= max;
                ey /= max;
                ez /= max;
                cubescale.ScaleX = ex;
                cubescale.ScaleY = ey;
                cubescale.ScaleZ = ez;
                 }
            catch { return; }
            myViewport1.Opacity = 1;
        }
        private ImageCollection collection = null;
        
        
        
        /// <summary>
        /// userchoose 1 gives both gradient stops fcolor, a single colour, and 2 gives fcolor to
        /// scolor, both set on Appbackcolor. 3 uses the image at imagepath, and any other value
        /// leaves the background as it was.
        /// </summary>
        private void SetBackGround( byte userchoose, Color fcolor, Color scolor, string imagepath)
        {
            switch (userchoose)
            {
                case 1:
                    firstcolor.Color = fcolor;
                    secondcolor.Color = fcolor;
                    layout.Background = Appbackcolor;
                    break;
                case 2:
                    firstcolor.Color = fcolor;
                    secondcolor.Color = scolor;
                    layout.Background = Appbackcolor;
                    break;
                case 3:
                    ImageBrush Pagebrush = new ImageBrush();
                    BitmapImage imagePage ;
                    try
                    {
                        imagePage = new BitmapImage(new Uri(imagepath, UriKind.RelativeOrAbsolute));
                        Pagebrush.ImageSource = imagePage;
                        if (imagePage.Width < 100 && imagePage.Height < 100)// 小于100px，不拉伸
                        {
                            Pagebrush.TileMode = TileMode.Tile;
                            Pagebrush.Stretch = Stretch.None;
                            Pagebrush.ViewportUnits = BrushMappingMode.Absolute;
                            // Small images tile at 80% of their size, rounded by Convert.ToInt16,
                            // so a 50 x 40 image repeats every 40 x 32 units. Larger images keep
                            // the brush's default stretch.
                            Pagebrush.Viewport = new Rect(0, 0, Convert.ToInt16(imagePage.Width * 0.8), Convert.ToInt16(imagePage.Height * 0.8));
                        }
                        layout.Background = Pagebrush;
                    }
                    catch
                    {
                        // If imagepath fails to load, backcolor00.png under path is used instead,
                        // and a failure there is not caught.
                        imagePage  = new BitmapImage(new Uri(path + "Image//backcolor00.png", UriKind.RelativeOrAbsolute));
                        Pagebrush.ImageSource = imagePage;
                        layout.Background = Pagebrush;
                    }
                    break;

            }
        }
        #region 拖动无窗体边框的方法
        private void TitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            // The window moves while it is dragged with the left button held.
            if (e.LeftButton == MouseButtonState.Pressed) DragMove();
        }
        private bool ifmax = false;
        private void OnMin(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        private void OnMax(object sender, RoutedEventArgs e)
        {
            // ifmax alone decides the state: each click flips it and then sets Maximized or Normal
            // from it.
            ifmax = !ifmax;
            if (ifmax) WindowState = WindowState.Maximized;
            else WindowState = WindowState.Normal;
        }
        private void OnExit(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
