using System.IO;

namespace Sunshine.Classes
{
    public static class StaticHelper
    {
        /// <summary>
        /// The first prefix + n + extension, counting n up from start, that does not exist yet.
        /// For example ("a_", 0, ".jpg") gives a_0.jpg, or a_1.jpg when a_0.jpg is there.
        /// </summary>
        public static string GetUniqueFilename(string prefix, int start, string extension)
        {
            int n = start;
            while (File.Exists(prefix + n + extension))
                n++;
            return prefix + n + extension;
        }
    }
}
