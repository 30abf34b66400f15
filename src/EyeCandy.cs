using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PhotoBook{
/// <summary>
/// Holds attached image properties that any element can carry, so styles can bind a normal and a
/// focused picture.
/// </summary>
public class EyeCandy:DependencyObject{

    /// <summary>
    /// Returns null when no Image was set, since the registered default is null.
    /// </summary>
    public static ImageSource GetImage(DependencyObject obj){
        return (ImageSource)obj.GetValue(ImageProperty);
    }
    /// <summary>
    /// Reads the attached FouseImage value; the name is spelled this way in the registration too,
    /// so XAML must use EyeCandy.FouseImage exactly.
    /// </summary>
    public static ImageSource GetFouseImage(DependencyObject obj){
        return (ImageSource)obj.GetValue(FouseImageProperty);
    }

    public static void SetImage(DependencyObject obj,ImageSource value){
        obj.SetValue(ImageProperty,value);
    }

    public static void SetFouseImage(DependencyObject obj,ImageSource value){
        obj.SetValue(FouseImageProperty,value);
    }

    // Using a DependencyProperty as the backing store for Image.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ImageProperty =
            DependencyProperty.RegisterAttached("Image", typeof(ImageSource), typeof(EyeCandy), new FrameworkPropertyMetadata((ImageSource)null));


    // Using a DependencyProperty as the backing store for FouseImage.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty FouseImageProperty =
            DependencyProperty.RegisterAttached("FouseImage", typeof(ImageSource), typeof(EyeCandy), new FrameworkPropertyMetadata((ImageSource)null));

  }
}
