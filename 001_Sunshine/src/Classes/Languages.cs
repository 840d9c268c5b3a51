/*
 * Holds a bitmap image and a name string together as one item.
 */
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Sunshine.Classes
{
    public class Languages
    {
        public BitmapImage ImageData { get; set; }

        public string Name { get; set; }
    }
}
