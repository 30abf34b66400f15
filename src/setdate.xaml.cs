/*
 * A WPF settings dialog that edits an interval, a background mode, two colours, a background image
 * path and a flip mode. Window_Loaded reads the stored values through XmlClass.ReadXml at the
 * given path and pushes them into the controls and fields. Event handlers then update the fields
 * as the user picks colours, images, radio buttons or wheel steps. OnOk parses the interval text,
 * copies the brush colours back into the fields and sets DialogResult. The caller reads the
 * results through the read-only properties once the dialog returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PhotoBook
{
    /// <summary>
    /// SetDate.xaml 的交互逻辑
    /// </summary>
    public partial class SetDate : Window
    {
        /// <summary>
        /// The stored interval, read in Window_Loaded. OK replaces it with autotime's text when that
        /// parses.
        /// </summary>
        private int interval;
        /// <summary>
        /// Starts at the constructor defaults, is overwritten in Window_Loaded, and is changed
        /// later by the colour dialog and by OnOk.
        /// </summary>
        private Color firstcolor;
        private Color secondcolor;
        /// <summary>
        /// Set by the constructor, then replaced by ReadXml's out value, by the file dialog or by a
        /// thumbnail click. The folder path is concatenated without a separator, so path must
        /// already end in one.
        /// </summary>
        private string imagepath;
        /// <summary>
        /// Holds 0 until one of the three mode radio buttons raises Checked; a stored mode outside
        /// 1 to 3 checks none of them.
        /// </summary>
        private byte userchoose;
        private string path;
        /// <summary>
        /// Only OnMax flips this flag, and each call toggles between maximized and normal.
        /// </summary>
        private bool ifmax = false;
        /// <summary>
        /// True matches radioButton1; any other radio button sets it to false.
        /// </summary>
        private bool flipmode = true;

        /// <summary>
        /// The defaults are in place before InitializeComponent. They only matter if Window_Loaded
        /// never runs, because Window_Loaded overwrites them.
        /// </summary>
        public SetDate(string path)
        {
            firstcolor = Color.FromRgb(34, 34, 34);
            secondcolor = Color.FromRgb(255, 255, 255);
            this.path = path;
            imagepath = path + @"Image\backcolor0.png";
            InitializeComponent();
        }

        /// <summary>
        /// These getters return the fields as they stand, so they are meant to be read after
        /// ShowDialog returns.
        /// </summary>
        public Color FirstColor
        {
            get
            {
                return firstcolor;
            }
        }

        public Color SecondColor
        {
            get
            {
                return secondcolor;
            }
        }

        public int Interval
        {
            get
            {
                return interval;
            }
        }

        public bool FlipMode
        {
            get
            {
                return flipmode;
            }
        }

        public byte UserChoose
        {
            get
            {
                return userchoose;
            }
        }

        public string ImagePath
        {
            get
            {
                return imagepath;
            }
        }

        private void OnChooseFirstColor(object sender, RoutedEventArgs e)
        {
            //选取背景色
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            // On OK, the WinForms colour is rebuilt as a WPF Color from its A, R, G and B bytes
            // and written to the picker, the brush and the field. Cancel leaves all three
            // unchanged.
            if(colorDialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
            {
                //滑动色彩条
                picker1.SelectedColour = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
                //设置背景色
                firstbrush.Color = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
                //保存背景色
                firstcolor = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
            }
        }

        private void OnChooseSecondColor(object sender, RoutedEventArgs e)
        {
            //选取背景色
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //滑动色彩条
                picker2.SelectedColour = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
                //设置背景色
                secondbrush.Color = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
                //保存背景色
                secondcolor = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
            }
        }

        private void OnChooseImage(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            // Pairs of display name and pattern. Cancelling keeps the previous imagepath, and a
            // chosen file does not change the thumbnail highlight.
            fileDialog.Filter = "JPEG|*.jpg|PNG|*.png|BMP|*.bmp";
            bool? result = fileDialog.ShowDialog();
            if (result == true)
            {
                imagepath = fileDialog.FileName;
            }
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //滚轮滑动修改滑动条数值，以便时钟更改
            if (e.Delta > 0) intervaltime.Value += 1;
            // Each wheel event moves the value by exactly one unit whatever the size of Delta, and
            // a zero Delta changes nothing.
            if (e.Delta < 0) intervaltime.Value -= 1;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            //更改滑动条数值
            SetTime();
            //保存背景色
            picker1.SelectedColour = firstcolor = firstbrush.Color;
            // The brush colours are read back after SetTime, so whatever each brush holds now
            // becomes the saved colour and the picker value. Setting DialogResult to true closes
            // the dialog and makes ShowDialog return true.
            picker2.SelectedColour = secondcolor = secondbrush.Color;
            //按下确定后退出
            DialogResult = true;
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false. The fields still
        /// hold any changes the handlers already made.
        /// </summary>
        private void OnExit(object sender, RoutedEventArgs e)
        {
            //退出窗口
            this.Close();
        }

        /// <summary>
        /// Parses autotime's text. For example, "30" gives 30, while text such as "abc", "12.5", an
        /// empty string or an out-of-range number throws. The catch then clears the box and leaves
        /// interval at its previous value.
        /// </summary>
        private void SetTime()
        {
            try
            {
                //更改滑动条数值
                interval = Convert.ToInt32(autotime.Text);
            }
            catch
            {
                autotime.Text = "";
            }
        }

        private void OnFlipMode_Click(object sender, RoutedEventArgs e)
        {
            // The sender is assumed to be a RadioButton, and only the name radioButton1 selects
            // true.
            RadioButton button = sender as RadioButton;
            if (button.Name.Equals("radioButton1")) flipmode = true;
            else flipmode = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            XmlClass xmlClass = new XmlClass(path);
            int interval;
            Color firstColor;
            Color secondColor;
            bool flipMode;
            byte userChoose;
            // The locals shadow the fields of the same name, but imagepath is passed directly, so
            // ReadXml's value lands in the field.
            xmlClass.ReadXml(out interval, out userChoose, out firstColor, out secondColor, out flipMode, out imagepath);
            //设置时间
            intervaltime.Value = interval;
            // The local shadows the field, so the field has to be written through this.
            this.interval = interval;
            //设置初始背景色
            this.picker1.SelectedColour = firstColor;
            this.picker2.SelectedColour = secondColor;
            //设置选中状态
            if (imagepath.EndsWith("backcolor0.png"))
            {
                backrec1.Visibility = Visibility.Visible;
            }
            else if (imagepath.EndsWith("backcolor1.png"))
            {
                backrec2.Visibility = Visibility.Visible;
            }
            else if (imagepath.EndsWith("backcolor2.png"))
            {
                backrec3.Visibility = Visibility.Visible;
            }
            //设置翻页方式
            if (flipMode)
            {
                flipmode = true;
                radioButton1.IsChecked = true;
            }
            else
            {
                flipmode = false;
                radioButton2.IsChecked = true;
            }
            //保存选取背景窗口背景色
            firstcolor = firstColor;
            secondcolor = secondColor;
            //设置打开时的初始背景类型
            switch (userChoose)
            {
                case 1:
                    chooseonecolor.IsChecked = true;
                    break;
                case 2:
                    choosetwocolor.IsChecked = true;
                    break;
                case 3:
                    chooseimage.IsChecked = true;
                    break;
                default:
                    break;
            }
        }

        private void TitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            //拖动窗口
            if (e.LeftButton == MouseButtonState.Pressed) DragMove();
        }

        /// <summary>
        /// Mode 1 enables only the first-colour controls and disables the second-colour ones and
        /// the image chooser.
        /// </summary>
        private void chooseonecolor_Checked(object sender, RoutedEventArgs e)
        {
            userchoose = 1;
            choose_firstcolor.IsEnabled = true;
            picker1.IsEnabled = true;
            firstbutton.IsEnabled = true;
            choose_secondcolor.IsEnabled = false;
            picker2.IsEnabled = false;
            choose_image.IsEnabled = false;
            secondbutton.IsEnabled = false;
        }

        private void choosetwocolor_Checked(object sender, RoutedEventArgs e)
        {
            // Mode 2 enables both colour groups and disables the image chooser.
            userchoose = 2;
            choose_firstcolor.IsEnabled = true;
            picker1.IsEnabled = true;
            firstbutton.IsEnabled = true;
            choose_secondcolor.IsEnabled = true;
            picker2.IsEnabled = true;
            secondbutton.IsEnabled = true;
            choose_image.IsEnabled = false;
        }

        private void chooseimage_Checked(object sender, RoutedEventArgs e)
        {
            // Mode 3 disables both colour groups and enables only the image chooser.
            userchoose = 3;
            choose_firstcolor.IsEnabled = false;
            picker1.IsEnabled = false;
            firstbutton.IsEnabled = false;
            choose_secondcolor.IsEnabled = false;
            picker2.IsEnabled = false;
            secondbutton.IsEnabled = false;
            choose_image.IsEnabled = true;
        }

        private void OnMin(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void OnMax(object sender, RoutedEventArgs e)
        {
            ifmax = !ifmax;
            if (ifmax) WindowState = WindowState.Maximized;
            else WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Each thumbnail shows only its own highlight and points imagepath at the matching file in
        /// the Image folder under path.
        /// </summary>
        private void backima1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //设置选中状态
            backrec1.Visibility = Visibility.Visible;
            backrec2.Visibility = Visibility.Hidden;
            backrec3.Visibility = Visibility.Hidden;
            imagepath = path + @"Image\backcolor0.png";
        }

        private void backima2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //设置选中状态
            backrec1.Visibility = Visibility.Hidden;
            backrec2.Visibility = Visibility.Visible;
            backrec3.Visibility = Visibility.Hidden;
            imagepath = path + @"Image\backcolor1.png";
        }

        private void backima3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //设置选中状态
            backrec1.Visibility = Visibility.Hidden;
            backrec2.Visibility = Visibility.Hidden;
            backrec3.Visibility = Visibility.Visible;
            imagepath = path + @"Image\backcolor2.png";
        }

        private void picker1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void picker2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }
    }
}
