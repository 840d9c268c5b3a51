/*
 * Holds the metering mode settings as CameraValue entries for PropertyID.MeteringMode and exposes
 * them through Values and the three GetValue overloads, which search this list via the base class.
 * The static constructor runs before first use and fills the list once.
 */
using EOSDigital.SDK;
using System.Collections.Generic;

namespace EOSDigital.API
{
    public sealed class MeteringModeValues : ValueBase
    {
        private static List<CameraValue> values;

        public static readonly CameraValue Spot;
        public static readonly CameraValue Evaluative;
        public static readonly CameraValue Partial;
        public static readonly CameraValue CenterWeightedAveraging;
        public static readonly CameraValue NotValid;


        /// <summary>
        /// Returns a new array each time, so the list itself cannot be changed through it.
        /// </summary>
        public static CameraValue[] Values { get { return values.ToArray(); } }

        static MeteringModeValues()
        {
            // Every mode gets 0 as its numeric value, so the modes differ only in label and code.
            Spot	                = new CameraValue("Spot", 0x01, 0, PropertyID.MeteringMode);
            Evaluative	            = new CameraValue("Evaluative", 0x03, 0, PropertyID.MeteringMode);
            Partial	                = new CameraValue("Partial", 0x04, 0, PropertyID.MeteringMode);
            CenterWeightedAveraging	= new CameraValue("Center-weighted averaging", 0x05, 0, PropertyID.MeteringMode);
            // NotValid uses code -1 and is added last.
            NotValid	            = new CameraValue("Not valid", -1, 0, PropertyID.MeteringMode);


            // The list holds the same instances as the public fields, in the order Spot,
            // Evaluative, Partial, CenterWeightedAveraging, NotValid.
            values = new List<CameraValue>();

            values.Add(Spot);
            values.Add(Evaluative);
            values.Add(Partial);
            values.Add(CenterWeightedAveraging);
            values.Add(NotValid);
        }

        /// <summary>
        /// Forwards to the inherited GetValue with this class's list.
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
