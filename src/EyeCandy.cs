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
    /// Reads the attached FocusImage value, the picture shown while the element has focus.
    /// </summary>
    public static ImageSource GetFocusImage(DependencyObject obj){
        return (ImageSource)obj.GetValue(FocusImageProperty);
    }

    public static void SetImage(DependencyObject obj,ImageSource value){
        obj.SetValue(ImageProperty,value);
    }

    public static void SetFocusImage(DependencyObject obj,ImageSource value){
        obj.SetValue(FocusImageProperty,value);
    }

    // Using a DependencyProperty as the backing store for Image.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ImageProperty =
            DependencyProperty.RegisterAttached("Image", typeof(ImageSource), typeof(EyeCandy), new FrameworkPropertyMetadata((ImageSource)null));


    // Using a DependencyProperty as the backing store for FocusImage.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty FocusImageProperty =
            DependencyProperty.RegisterAttached("FocusImage", typeof(ImageSource), typeof(EyeCandy), new FrameworkPropertyMetadata((ImageSource)null));

  }
}
