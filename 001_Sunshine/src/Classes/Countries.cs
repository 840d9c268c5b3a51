/*
 * Pairs a country's display name with a bitmap image; each public property reads and writes a
 * private auto-property and adds no checks.
 */
using System.Windows.Media.Imaging;

namespace Sunshine.Classes
{
    public class Countries
    {
        private BitmapImage _ImageData { get; set; }
        private string _Name { get; set; }

        public BitmapImage ImageData
        {
            get { return _ImageData; }
            set { _ImageData = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

    }
}
