/*
 * Pairs a WPF BitmapImage with a name string; both setters store any value, null included.
 */
using System.Windows.Media.Imaging;

namespace Sunshine.Classes
{
    public class Documents
    {
        private BitmapImage _ImageData;
        private string _Name;

        public BitmapImage ImageData { get => _ImageData; set => _ImageData = value; }
        public string Name { get => _Name; set => _Name = value; }
    }

}
