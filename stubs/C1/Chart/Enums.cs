// Stand-in for the enums of the outside chart control C1.Win.C1Chart: the values the 004 forms
// use, plus the default a value needs where the forms leave it unset.
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
    /// <summary>Flow gives every series a colour of the chart's own; any other value (the forms
    /// cast -1) keeps the colours set on the series.</summary>
    public enum ColorGeneration { Flow }

    public enum Chart2DTypeEnum { XYPlot, Polar, Area }

    public enum LinePatternEnum { Solid, Dash }

    public enum AnnotationMethodEnum { Mixed }

    /// <summary>Hatch fills with HatchStyle in Color2 over Color1 (NoHatch fills Color2);
    /// GradientSigmaEndsIn blends from Color2 at the edges to Color1 in the middle.</summary>
    public enum FillTypeEnum { Hatch, GradientSigmaEndsIn }

    /// <summary>The hatch patterns of System.Drawing, plus NoHatch.</summary>
    public enum HatchStyleEnum
    {
        NoHatch = -1,
        Horizontal = HatchStyle.Horizontal, Vertical = HatchStyle.Vertical,
        ForwardDiagonal = HatchStyle.ForwardDiagonal,
        BackwardDiagonal = HatchStyle.BackwardDiagonal, Cross = HatchStyle.Cross,
        DiagonalCross = HatchStyle.DiagonalCross, Percent05 = HatchStyle.Percent05,
        Percent10 = HatchStyle.Percent10, Percent20 = HatchStyle.Percent20,
        Percent25 = HatchStyle.Percent25, Percent30 = HatchStyle.Percent30,
        Percent40 = HatchStyle.Percent40, Percent50 = HatchStyle.Percent50,
        Percent60 = HatchStyle.Percent60, Percent70 = HatchStyle.Percent70,
        Percent75 = HatchStyle.Percent75, Percent80 = HatchStyle.Percent80,
        Percent90 = HatchStyle.Percent90, LightDownwardDiagonal = HatchStyle.LightDownwardDiagonal,
        LightUpwardDiagonal = HatchStyle.LightUpwardDiagonal,
        DarkDownwardDiagonal = HatchStyle.DarkDownwardDiagonal,
        DarkUpwardDiagonal = HatchStyle.DarkUpwardDiagonal,
        WideDownwardDiagonal = HatchStyle.WideDownwardDiagonal,
        WideUpwardDiagonal = HatchStyle.WideUpwardDiagonal,
        LightVertical = HatchStyle.LightVertical, LightHorizontal = HatchStyle.LightHorizontal,
        NarrowVertical = HatchStyle.NarrowVertical, NarrowHorizontal = HatchStyle.NarrowHorizontal,
        DarkVertical = HatchStyle.DarkVertical, DarkHorizontal = HatchStyle.DarkHorizontal,
        DashedDownwardDiagonal = HatchStyle.DashedDownwardDiagonal,
        DashedUpwardDiagonal = HatchStyle.DashedUpwardDiagonal,
        DashedHorizontal = HatchStyle.DashedHorizontal, DashedVertical = HatchStyle.DashedVertical,
        SmallConfetti = HatchStyle.SmallConfetti, LargeConfetti = HatchStyle.LargeConfetti,
        ZigZag = HatchStyle.ZigZag, Wave = HatchStyle.Wave,
        DiagonalBrick = HatchStyle.DiagonalBrick, HorizontalBrick = HatchStyle.HorizontalBrick,
        Weave = HatchStyle.Weave, Plaid = HatchStyle.Plaid, Divot = HatchStyle.Divot,
        DottedGrid = HatchStyle.DottedGrid, DottedDiamond = HatchStyle.DottedDiamond,
        Shingle = HatchStyle.Shingle, Trellis = HatchStyle.Trellis, Sphere = HatchStyle.Sphere,
        SmallGrid = HatchStyle.SmallGrid, SmallCheckerBoard = HatchStyle.SmallCheckerBoard,
        LargeCheckerBoard = HatchStyle.LargeCheckerBoard,
        OutlinedDiamond = HatchStyle.OutlinedDiamond, SolidDiamond = HatchStyle.SolidDiamond,
    }

    public enum GradientStyleEnum { NoGradient, Vertical }

    public enum SymbolShapeEnum { Box, None }

    public enum FitTypeEnum { Line }

    /// <summary>Declared in the order of Plot.Position (Top, Bottom, Right, Left), which the forms
    /// cast to it.</summary>
    public enum CompassEnum { North = 0, South = 1, East = 2, West = 3 }

    /// <summary>Where a label sits from its attach point.</summary>
    public enum LabelCompassEnum { East, SouthEast }

    /// <summary>Legend layout, declared in the order of Plot.Orientation; Auto stacks the entries
    /// for a legend at the East or West and lines them up at the North or South.</summary>
    public enum OrientationEnum { Auto = 0, Vertical = 1, Horizontal = 2 }

    public enum FormatEnum { NumericManual, DateManual }

    public enum RotationEnum { Rotate0, Rotate270 }

    public enum BorderStyleEnum { None, Solid, Groove }

    /// <summary>Coordinate: AttachMethodData.X/Y are client pixels.</summary>
    public enum AttachMethodEnum { Coordinate }

    /// <summary>Chart is anywhere on the chart outside the plot area and the legend.</summary>
    public enum ChartRegionEnum { Chart, PlotArea, Legend }

    public enum PlotElementEnum { Lines, Points }

    /// <summary>YCoord measures the distance to a point along the screen's Y direction only.</summary>
    public enum CoordinateFocusEnum { YCoord }

    public enum PrintScaleEnum { NotScaled, FitImage, FullPage, FitToHeight, FitToWidth }

    public enum AlignHorzEnum { Left, Center }
}
