/*
 * Pairs a WPF bitmap image with a display name, using plain properties over private fields.
 */
using System.Windows.Media.Imaging;

namespace Sunshine.Classes
{
    public class Funny{
        private BitmapImage _ImageData;
        private string _Name;

        public BitmapImage ImageData { get => _ImageData; set => _ImageData = value; }
        public string Name { get => _Name; set => _Name = value; }
    }
}
