/*
 * Holds the fixed set of exposure compensation settings as CameraValue entries, each with a
 * display label, an integer code, a numeric value and PropertyID.ExposureCompensation. The static
 * constructor builds the list once, before any member is first used, so Values and the three
 * GetValue overloads always see the full list. Zero and Invalid are public fields and also members
 * of that same list, so code can compare against them directly.
 */
using EOSDigital.SDK;
using System.Collections.Generic;

namespace EOSDigital.API
{
    public sealed class ExpCompValues : ValueBase
    {
        /// <summary>
        /// 42 entries ordered from "+5" down to "-5" in steps of thirds and halves, with Zero in
        /// the middle and Invalid last.
        /// </summary>
        private static List<CameraValue> values;

        /// <summary>
        /// Label "0", code 0 and value 0.
        /// </summary>
        public static readonly CameraValue Zero;
        /// <summary>
        /// Label "N/A", code -1 and value 0, so its value is the same as Zero's.
        /// </summary>
        public static readonly CameraValue Invalid;

        /// <summary>
        /// ToArray builds a new array on each access, so callers who change it leave the list
        /// untouched.
        /// </summary>
        public static CameraValue[] Values { get { return values.ToArray(); } }

        static ExpCompValues()
        {
            // Zero and Invalid are created before the list so that the list holds these same
            // instances.
            Zero = new CameraValue("0", 0x00, 0, PropertyID.ExposureCompensation);
            Invalid = new CameraValue("N/A", -1, 0, PropertyID.ExposureCompensation);

            // The third argument is the label as a number; thirds are written in sixths, so "+4
            // 2/3" gets 28.0/6.0, about 4.667, and "–1/3" gets -2.0/6.0, about -0.333, while
            // halves are given directly, as 4.5.
            values = new List<CameraValue>()
            {
                new CameraValue("+5"  , 0x28, 5, PropertyID.ExposureCompensation),
                new CameraValue("+4 2/3", 0x25, 28.0d/6.0d, PropertyID.ExposureCompensation),
                new CameraValue("+4 1/2"  , 0x24, 4.5, PropertyID.ExposureCompensation),
                new CameraValue("+4 1/3"  , 0x23, 26.0d /6.0d, PropertyID.ExposureCompensation),
                new CameraValue("+4"  , 0x20, 4, PropertyID.ExposureCompensation),
                new CameraValue("+3 2/3", 0x1D, 22.0d /6.0d   , PropertyID.ExposureCompensation),
                new CameraValue("+3 1/2"  , 0x1C, 3.5, PropertyID.ExposureCompensation),
                new CameraValue("+3 1/3"  , 0x1B, 20.0d /6.0d  , PropertyID.ExposureCompensation),
                new CameraValue("+3"  , 0x18, 3  , PropertyID.ExposureCompensation),
                new CameraValue("+2 2/3", 0x15, 16.0d /6.0d  , PropertyID.ExposureCompensation),
                new CameraValue("+2 1/2"  , 0x14, 2.5, PropertyID.ExposureCompensation),
                new CameraValue("+2 1/3"  , 0x13, 14.0d /6.0d, PropertyID.ExposureCompensation),
                new CameraValue("+2"  , 0x10, 2  , PropertyID.ExposureCompensation),
                new CameraValue("+1 2/3", 0x0D, 10.0d/6.0d, PropertyID.ExposureCompensation),
                new CameraValue("+1 1/2"  , 0x0C, 1.5, PropertyID.ExposureCompensation),
                new CameraValue("+1 1/3"  , 0x0B, 8.0d /6.0d, PropertyID.ExposureCompensation),
                new CameraValue("+1"  , 0x08, 1  , PropertyID.ExposureCompensation),
                new CameraValue("+2/3", 0x05, 4.0d /6.0d, PropertyID.ExposureCompensation),
                new CameraValue("+1/2"  , 0x04, 0.5, PropertyID.ExposureCompensation),
                new CameraValue("+1/3"  , 0x03, 2.0d /6.0d, PropertyID.ExposureCompensation),
                Zero,
                new CameraValue("–1/3", 0xFD, -2.0d/6.0d  , PropertyID.ExposureCompensation),
                new CameraValue("–1/2"  , 0xFC, -0.5, PropertyID.ExposureCompensation),
                new CameraValue("–2/3", 0xFB, -4.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("–1"  , 0xF8, -1  , PropertyID.ExposureCompensation),
                new CameraValue("–1 1/3"  , 0xF5, -8.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("–1 1/2"  , 0xF4, -1.5, PropertyID.ExposureCompensation),
                new CameraValue("–1 2/3"  , 0xF3, -10.0d/6.0d , PropertyID.ExposureCompensation),
                new CameraValue("–2"  , 0xF0, -2, PropertyID.ExposureCompensation),
                new CameraValue("–2 1/3", 0xED, -14.0d /6.0d  , PropertyID.ExposureCompensation),
                new CameraValue("–2 1/2"  , 0xEC, -2.5, PropertyID.ExposureCompensation),
                new CameraValue("–2 2/3", 0xEB, -16.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("–3"  , 0xE8, -3 , PropertyID.ExposureCompensation),
                new CameraValue("-3 1/3"  , 0xE5, -20.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("-3 1/2"  , 0xE4, -3.5, PropertyID.ExposureCompensation),
                new CameraValue("-3 2/3"  , 0xE3, -22.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("-4"  , 0xE0, -4 , PropertyID.ExposureCompensation),
                new CameraValue("-4 1/3"  , 0xDD, -26.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("-4 1/2"  , 0xDC, -4.5, PropertyID.ExposureCompensation),
                new CameraValue("-4 2/3"  , 0xDB, -28.0d /6.0d , PropertyID.ExposureCompensation),
                new CameraValue("-5"  , 0xD8, -5 , PropertyID.ExposureCompensation),
                Invalid
            };
        }

        /// <summary>
        /// Each overload forwards to the inherited GetValue of the same argument type, passing this
        /// class's list; the argument type picks the overload.
        /// </summary>
        public static CameraValue GetValue(int value)
        {
            return GetValue(value, values);
        }
        public static CameraValue GetValue(string value)
        {
            return GetValue(value, values);
        }
        public static CameraValue GetValue(double value)
        {
            return GetValue(value, values);
        }
    }
}
