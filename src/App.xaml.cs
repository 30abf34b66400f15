using System.Windows;
using System.Windows.Controls;

namespace PhotoBook
{
    public partial class App : Application
    {
    }
}
