/*
 * Describes a depth range, from Top to Bottom, belonging to a plot and identified by a zone
 * number. Zones sort by ZoneNum through IComparable, and the copy constructor duplicates all five
 * values, IDs included.
 */
using System;
using System.ComponentModel;

namespace SolnoVik
{
    public class Zone : IComparable
    {
        [Browsable(false)]
        public int ZoneID { get; set; }
        [Browsable(false)]
        public int PlotID { get; set; }

        [Category("Zone Data"), ReadOnly(false)]
        [DisplayName("Zone Number"), Description("Arbitrary zone number.")]
        public short ZoneNum { get; set; }

        [Category("Zone Data"), ReadOnly(false)]
        [DisplayName("Top Depth"), Description("Highest depth to include in the zone.")]
        public float Top { get; set; }

        [Category("Zone Data"), ReadOnly(false)]
        [DisplayName("Bottom Depth"), Description("Lowest depth to include in the zone.")]
        public float Bottom { get; set; }

        public Zone()
        {
        }

        public Zone(Zone oldZone)
        {
            Bottom = oldZone.Bottom;
            PlotID = oldZone.PlotID;
            Top = oldZone.Top;
            ZoneID = oldZone.ZoneID;
            ZoneNum = oldZone.ZoneNum;
        }

        public override string ToString()
        {
            return "Zone: " + ZoneNum + " From " + Top.ToString() + " To " + Bottom.ToString();
        }

        #region IComparable Members

        /// <summary>
        /// Only ZoneNum is compared, so zones with equal numbers compare as equal whatever their
        /// depths. A null argument or one that is not a Zone throws an ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Zone zone = obj as Zone;
            if (zone == null)
                throw new ArgumentException("Zone.CompareTo(): Argument was null or not a Zone.");

            return ZoneNum.CompareTo(zone.ZoneNum);
        }

        #endregion
    }
}
