// Stand-in for the ArduinoUploader library: the members that the kiosk's MainWindow.LoadHex
// calls. UploadSketch reads the Intel HEX file and opens the serial port, and fails as an upload
// does when either is missing or the file is not valid.
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;

namespace ArduinoUploader.Hardware
{
    public enum ArduinoModel
    {
        UnoR3
    }
}

namespace ArduinoUploader
{
    public class ArduinoSketchUploaderOptions
    {
        public string FileName { get; set; }
        public string PortName { get; set; }
        public Hardware.ArduinoModel ArduinoModel { get; set; }
    }

    public class ArduinoSketchUploader
    {
        private readonly ArduinoSketchUploaderOptions options;

        public ArduinoSketchUploader(ArduinoSketchUploaderOptions options) { this.options = options; }

        public void UploadSketch()
        {
            foreach (var line in File.ReadAllLines(options.FileName))
            {
                if (!line.StartsWith(":")) throw new InvalidDataException("Not an Intel HEX line: " + line);
                int sum = 0;
                for (int i = 1; i + 1 < line.Length; i += 2)
                    sum += byte.Parse(line.Substring(i, 2), NumberStyles.HexNumber);
                if ((sum & 0xFF) != 0) throw new InvalidDataException("Bad checksum in HEX line: " + line);
            }
            using (var port = new SerialPort(options.PortName, 115200))
                port.Open();
        }
    }
}
