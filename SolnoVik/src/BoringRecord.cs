using System.Drawing;

namespace SolnoVik
{
    /// <summary>
    /// One soil layer of an installation's boring log (a row of BoringLog).
    /// FillPattern is a chart hatch style number.
    /// </summary>
    public class BoringRecord
    {
        public int BoringLogID { get; set; }
        public int InstID { get; set; }
        public float DepthTop { get; set; }
        public float DepthBottom { get; set; }
        public string Label { get; set; } = "";
        public string SoilTypeCode { get; set; } = "";
        public string Description { get; set; } = "";
        public Color color { get; set; }
        public int FillPattern { get; set; }
    }
}
