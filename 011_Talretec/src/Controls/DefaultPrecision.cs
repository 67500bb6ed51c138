/*
 * Looks up how many decimal places a value in a given unit is shown with by default. The places
 * come from a fixed table keyed by unit, with one extra place when the caller marks the value as a
 * shape.
 */
using System;
using System.Collections.Generic;

namespace Talretec.Controls
{
    public static class DefaultPrecision
    {
        public static int GetDefaultPrecision(UnitType type, bool isShape = false)
        {
            // Compares the enum's integer value with the table's entry count; when the integer
            // exceeds the count the method returns 0 without reading the table.
            if (defaultPrecision.Count < (int)type)
            {
                return 0;
            }

            if (isShape)
            {
                // Shape values get one more place than the table entry; for example Inch gives 3,
                // or 4 for a shape.
                return defaultPrecision[type] + 1;
            }

            return defaultPrecision[type];
        }

        private static Dictionary<UnitType, int> defaultPrecision = new Dictionary<UnitType, int>
        {
            { UnitType.None, 0 },
            { UnitType.Point, 1 },
            { UnitType.Milimeter, 1 },
            { UnitType.Centimeter, 2 },
            { UnitType.Inch, 3 },
            { UnitType.Pica, 1 },
            { UnitType.Pixel, 0 },
            { UnitType.Geup, 1 },
            { UnitType.Percentage, 1 },
            { UnitType.Character, 1 },
            { UnitType.Second, 2 },
            { UnitType.Angle, 0 },
            { UnitType.Twip, 2 },
            { UnitType.Line, 0 },
            { UnitType.Time, 1 }
        };
    }
}
