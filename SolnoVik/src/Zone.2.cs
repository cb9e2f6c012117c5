using System;

namespace SolnoVik 
{
    /// <summary>
    /// A numbered depth range (top and bottom) within a plot.
    /// </summary>
    public class Zone : IComparable
    {
        #region Properties

        /// <summary>
        /// Database identification number of this zone
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int ZoneID { get; set; }

        /// <summary>
        /// Database identification number of the plot this zone is associated with
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int PlotID { get; set; }
        /// <summary>
        /// arbitrary zone number
        /// </summary>
        [
            System.ComponentModel.Category("Zone Data"),
            System.ComponentModel.DisplayName("Zone Number"),
            System.ComponentModel.Description("Arbitrary zone number."),
            System.ComponentModel.ReadOnly(false)
            ]
        public short ZoneNum { get; set; }

        /// <summary>
        /// Highest depth to include in the zone.
        /// </summary>
        [
            System.ComponentModel.ReadOnly(false),
            System.ComponentModel.Category("Zone Data"),
            System.ComponentModel.DisplayName("Top Depth"),
            System.ComponentModel.Description("Highest depth to include in the zone.")
            ]
        public float Top { get; set; }


        /// <summary>
        /// Lowest depth to include in the zone.
        /// </summary>
        [
            System.ComponentModel.Category("Zone Data"),
            System.ComponentModel.DisplayName("Bottom Depth"),
            System.ComponentModel.Description("Lowest depth to include in the zone."),
            System.ComponentModel.ReadOnly(false)
            ]
        public float Bottom { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Zone Constructor.
        /// </summary>
        public Zone()
        {}

        /// <summary>
        /// Zone Copy Constructor.
        /// </summary>
        public Zone(Zone oldZone)
        {
            // Copies every field, including ZoneID, so the copy refers to the same database row as
            // the original.
            this.Bottom = oldZone.Bottom;
            this.PlotID = oldZone.PlotID;
            this.Top = oldZone.Top;
            this.ZoneID = oldZone.ZoneID;
            this.ZoneNum = oldZone.ZoneNum;
        }
        #endregion
        #region Methods
        /// <summary>
        /// returns the zone's number and depth range.
        /// </summary>
        /// <returns>the string representation of the object</returns>
        public override string ToString()
        {
            // Top and Bottom use the current culture, so the decimal separator in the text depends
            // on the machine.
            return "Zone: " + ZoneNum + " From " + Top + " To " + Bottom;
        }

        /// <summary>
        /// Returns whether this object is at the same (0), less than (-1), or greater (1)
        /// sort value as the object passed in.
        /// </summary>
        /// <param name="obj">another object (must be a Zone)</param>
        /// <returns>the CompareTo int appropriate for the two objects</returns>
        /// <exception cref="ArgumentException">
        /// Does not accept null objects or objects that are not Zones.
        /// </exception>
        public int CompareTo(object obj)
        {
            // The "as" cast yields null for both a null argument and a non-Zone, so both cases
            // raise the same ArgumentException.
            Zone z = obj as Zone;
            if (z == null)
            {
                throw new ArgumentException(
                    "Zone.CompareTo(): Argument was null or not a Zone.");
            }
            // Zones sort by ZoneNum only, so two zones with the same number compare equal whatever
            // their depths.
            return this.ZoneNum.CompareTo( z.ZoneNum);
        }
        #endregion
    }
}
