// Stand-in for the Canon camera SDK wrapper (EOSDigital): camera values looked up by code, label
// or number. The tables hold the labels that the kiosk's settings use; the codes are the
// stand-in's own.
using System;
using System.Collections.Generic;
using System.Linq;
using EOSDigital.SDK;

namespace EOSDigital.API
{
    public sealed class CameraValue
    {
        public string StringValue { get; }
        public int IntValue { get; }
        public double DoubleValue { get; }

        public CameraValue(string stringValue, int intValue, double doubleValue, PropertyID valueType)
        {
            StringValue = stringValue;
            IntValue = intValue;
            DoubleValue = doubleValue;
        }
    }

    public abstract class ValueBase
    {
        protected static CameraValue GetValue(int value, List<CameraValue> values) => Find(values, v => v.IntValue == value, value);
        protected static CameraValue GetValue(string value, List<CameraValue> values) => Find(values, v => v.StringValue == value, value);
        protected static CameraValue GetValue(double value, List<CameraValue> values) => Find(values, v => v.DoubleValue == value, value);

        private static CameraValue Find(List<CameraValue> values, Func<CameraValue, bool> match, object value)
        {
            return values.FirstOrDefault(match) ?? throw new ArgumentException("No camera value " + value);
        }

        protected static List<CameraValue> Table(PropertyID property, params string[] labels)
        {
            return labels.Select((label, i) => new CameraValue(label, i, double.TryParse(label, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var number) ? number : 0, property)).ToList();
        }
    }

    public sealed class ISOValues : ValueBase
    {
        private static readonly List<CameraValue> values = Table(PropertyID.ISO, "Auto", "100", "200", "400", "800", "1600", "3200");
        public static CameraValue GetValue(string value) => GetValue(value, values);
    }

    public sealed class AvValues : ValueBase
    {
        private static readonly List<CameraValue> values = Table(PropertyID.Av, "2.8", "4", "5.6", "8", "11", "16");
        public static CameraValue GetValue(string value) => GetValue(value, values);
    }

    public sealed class AEModeValues : ValueBase
    {
        private static readonly List<CameraValue> values = Table(PropertyID.AEModeSelect, "P", "Tv", "Av", "M");
        public static CameraValue GetValue(string value) => GetValue(value, values);
    }
}
