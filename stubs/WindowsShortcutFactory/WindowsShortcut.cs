// Stand-in for the WindowsShortcutFactory library: the members that the kiosk's
// MainWindow.CreateStartup calls. Save writes a Windows shortcut (.lnk) in the documented Shell
// Link binary format, holding the target path, the description and the working folder.
using System;
using System.IO;
using System.Text;

namespace WindowsShortcutFactory
{
    public class WindowsShortcut : IDisposable
    {
        private const int HasLinkInfo = 0x02, HasName = 0x04, HasWorkingDir = 0x10, IsUnicode = 0x80;

        public string Path { get; set; }
        public string Description { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save(string fileName)
        {
            using (var w = new BinaryWriter(File.Create(fileName)))
            {
                // ShellLinkHeader
                w.Write(0x4C);
                w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                w.Write(HasLinkInfo | IsUnicode | (Description != null ? HasName : 0) | (WorkingDirectory != null ? HasWorkingDir : 0));
                w.Write(0x20);          // FILE_ATTRIBUTE_ARCHIVE
                w.Write(new byte[24]);  // creation, access and write times
                w.Write(0);             // file size
                w.Write(0);             // icon index
                w.Write(1);             // SW_SHOWNORMAL
                w.Write(new byte[12]);  // hot key and reserved fields

                // LinkInfo: a VolumeID for a fixed drive and the local base path
                byte[] basePath = Encoding.Default.GetBytes(Path + "\0");
                const int headerSize = 0x1C, volumeIdSize = 0x11;
                w.Write(headerSize + volumeIdSize + basePath.Length + 1);
                w.Write(headerSize);
                w.Write(1);                                          // VolumeIDAndLocalBasePath
                w.Write(headerSize);                                 // VolumeID offset
                w.Write(headerSize + volumeIdSize);                  // LocalBasePath offset
                w.Write(0);                                          // no network link
                w.Write(headerSize + volumeIdSize + basePath.Length); // CommonPathSuffix offset
                w.Write(volumeIdSize);
                w.Write(3);                                          // DRIVE_FIXED
                w.Write(0);                                          // serial number
                w.Write(0x10);                                       // label offset
                w.Write((byte)0);                                    // empty label
                w.Write(basePath);
                w.Write((byte)0);                                    // empty CommonPathSuffix

                // StringData
                foreach (var text in new[] { Description, WorkingDirectory })
                {
                    if (text == null) continue;
                    w.Write((ushort)text.Length);
                    w.Write(Encoding.Unicode.GetBytes(text));
                }
                w.Write(0);  // TerminalBlock
            }
        }

        public void Dispose() { }
    }
}
