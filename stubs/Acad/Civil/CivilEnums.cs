// Stand-in for Civil 3D's COM and .NET enumerations that the plug-in names. Where the code uses two
// families of names for one value (older and newer type libraries), both stand for the same value.
namespace Autodesk.AECC.Interop.Land
{
    public enum AeccAlignmentConstraint { AeccConstraintFixed = 0, AeccConstraintFloat = 1, AeccConstraintFree = 2, AeccConstraintArc = 3 }
    /// <summary>
    /// The kind of an alignment piece. The code names the kinds in two families (AeccAlignmentArc,
    /// and "aeccArc" as the newer type library's enum prints itself); both stand for one value, and
    /// a value prints its newer name, which an enum with two names for a value cannot promise.
    /// </summary>
    public struct AeccAlignmentEntityType
    {
        /// <summary>
        /// Unlike the enum in Civil 3D's type library, default(AeccAlignmentEntityType) has value 0
        /// and a null name, so it prints as null rather than "0". No int can be cast to this type,
        /// and its members are static readonly fields rather than constants, so they cannot be case
        /// labels in a switch.
        /// </summary>
        readonly int value; readonly string name;
        AeccAlignmentEntityType(int value, string name) { this.value = value; this.name = name; }
        public static readonly AeccAlignmentEntityType AeccAlignmentTangent = new AeccAlignmentEntityType(1, "aeccTangent");
        public static readonly AeccAlignmentEntityType AeccAlignmentArc = new AeccAlignmentEntityType(2, "aeccArc");
        public static readonly AeccAlignmentEntityType AeccAlignmentSpiral = new AeccAlignmentEntityType(3, "aeccSpiral");
        public static readonly AeccAlignmentEntityType AeccAlignmentSCSGroup = new AeccAlignmentEntityType(4, "aeccSpiralCurveSpiralGroup");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaAsymSymTan2Qd = new AeccAlignmentEntityType(20, "AeccAlignmentParabolaAsymSymTan2Qd");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaAsymSymQd2Tan = new AeccAlignmentEntityType(21, "AeccAlignmentParabolaAsymSymQd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaSymTan2Qd2Tan = new AeccAlignmentEntityType(22, "AeccAlignmentParabolaSymTan2Qd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaAsymTan2Qd2Tan = new AeccAlignmentEntityType(23, "AeccAlignmentParabolaAsymTan2Qd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaAsymSymTan2SymQd2Tan = new AeccAlignmentEntityType(24, "AeccAlignmentParabolaAsymSymTan2SymQd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaAsymSymTan2AsymQd2Tan = new AeccAlignmentEntityType(25, "AeccAlignmentParabolaAsymSymTan2AsymQd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaSymTan2AsymQd2Tan = new AeccAlignmentEntityType(26, "AeccAlignmentParabolaSymTan2AsymQd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaSymTan2SymQd2Tan = new AeccAlignmentEntityType(27, "AeccAlignmentParabolaSymTan2SymQd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaAsymTan2AsymQd2Tan = new AeccAlignmentEntityType(28, "AeccAlignmentParabolaAsymTan2AsymQd2Tan");
        public static readonly AeccAlignmentEntityType AeccAlignmentParabolaSymCircle = new AeccAlignmentEntityType(29, "AeccAlignmentParabolaSymCircle");
        public static bool operator ==(AeccAlignmentEntityType a, AeccAlignmentEntityType b) { return a.value == b.value; }
        public static bool operator !=(AeccAlignmentEntityType a, AeccAlignmentEntityType b) { return a.value != b.value; }
        public override bool Equals(object o) { return o is AeccAlignmentEntityType && ((AeccAlignmentEntityType)o).value == value; }
        public override int GetHashCode() { return value; }
        public override string ToString() { return name; }
        public static explicit operator int(AeccAlignmentEntityType t) { return t.value; }
        public static explicit operator short(AeccAlignmentEntityType t) { return (short)t.value; }
    }
    public enum AeccAlignmentReturnValue { aecc13arvAlignmentReturnValue0 = 0, aecc13arvAlignmentReturnValueOutOfRange = 1 }
    public enum AeccAngleUnitType { aecc13AngUnitRadian = 0, aecc13AngUnitDegree = 1, aecc13AngUnitGradian = 2 }
    public enum AeccBoundaryType { aeccBoundaryOuter = 0, aeccBoundaryHide = 1, aeccBoundaryShow = 2, aeccBoundaryDataClip = 3 }
    public enum AeccCoordinateUnitType
    {
        aecc13CoordUnitFeet = 30, aecc13CoordUnitInch = 31, aecc13CoordUnitMile = 32, aecc13CoordUnitYard = 33, aecc13CoordUnitMeter = 2, aecc13CoordUnitKilometer = 3,
        eCoordinateUnitFeet = 30, eCoordinateUnitInch = 31, eCoordinateUnitMile = 32, eCoordinateUnitYard = 33, eCoordinateUnitMeter = 2, eCoordinateUnitKilometer = 3
    }
    public enum AeccDeleteDefinitionFromType { aeccDeleteDefinitionFromTypeNone = 0, aeccBoundaries = 1 }
    public enum AeccDisplayOrientation { aeccDisplayOrientationPlan = 0, aeccDisplayOrientation2d = 0, aeccDisplayOrientationModel = 1 }
    public enum AeccDrawingUnitType { aecc13DwgUnitFeet = 0, aecc13DwgUnitMeter = 1 }
    public enum AeccFormatType { aecc13FmtDegrees = 0, aecc13FmtDegMinSec = 1, aecc13FmtTraditional = 2, aecc13FmtFormal = 3 }
    public enum AeccGeometryPointType
    {
        AeccGeometryPointTypeBeginning = 0, AeccGeometryPointTypeEnd = 1, AeccGeometryPointTypeTangentIntersection = 2,
        AeccGeometryPointTypeCurveIntersection = 3, AeccGeometryPointTypeTangentCurve = 4, AeccGeometryPointTypeCurveTangent = 5
    }
    public enum AeccGradeSlopeFormatType { aecc13GrdSlpTPercent = 0, aecc13GrdSlpTDecimal = 1, aecc13GrdSlpTHorzToVert = 2, aecc13GrdSlpTVertToHorz = 3 }
    public enum AeccProfilePVICurveType { AeccProfilePVICurveParabolic = 0, AeccProfilePVICurveCircular = 1 }
    public enum AeccProfileType { aeccExistingGround = 0, AeccProfileFG = 1 }
    public enum AeccProfileVerticalCurveType { aeccConvexCurveType = 0, AeccProfileConvex = 0, aeccVerticalCurveTypeCrest = 0, aeccConcaveCurveType = 1 }
    public enum AeccRoundingType { aecc13RndTDecimal = 0, aecc13RndTAbove = 1, aecc13RndTBelow = 2 }
    public enum AeccSignType { aecc13SgTMinus = 0, aecc13SgTParentheses = 1, aecc13SgTPlus = 2 }
    public enum AeccStationDelimiterCharacterType { aecc13StndDelimCharPlus = 0, aecc13StndDelimCharMinus = 1, aecc13StndDelimCharPlusMinusPlus = 2, aecc13StndDelimCharPlusMinusUnderscore = 3, aecc13StndDelimCharSpace = 4 }
    /// <summary>Numbered by the digits that the plug-in (Utilities.ProcessAccordingToStationDelimiterPosition) puts between the delimiter and the point.</summary>
    public enum AeccStationDelimiterPositionType { aecc13StndDelimPosThousands = 1, aecc13StndDelimPosMillions = 2, aecc13StndDelimPosTrillions = 3, aecc13StndDelimPosTenThousands = 4, aecc13StndDelimPosHundredThousands = 5 }
    public enum AeccStationEquationType { aecc13EquationTypeAhead = 0, aecc13EquationTypeBack = 1 }
    public enum AeccStationFormatType { aecc13StFmtPrimary = 0, aecc13StFmtResultant = 1, aecc13StFmtOffset = 2 }
    public enum AeccStationType { aeccStationHorizGeom = 0, AeccPointOfIntersectionStations = 1 }
    public enum AeccSurfaceFilterType { aeccFilterParallelLines = 0 }
    public enum AeccSurfaceType { aeccTinSurface = 1, aeccGridSurface = 2, aeccGridVolumeSurface = 3, aeccTinVolumeSurface = 4 }
}

namespace Autodesk.Civil
{
    public enum SuperelevationCrossSegmentType { LeftOutShoulderCrossSlope = 0, LeftOutLaneCrossSlope = 1, LeftInLaneCrossSlope = 2, RightInLaneCrossSlope = 3, RightOutLaneCrossSlope = 4, RightOutShoulderCrossSlope = 5 }
}

namespace Autodesk.Civil.DatabaseServices
{
    public enum ProfileType { EG = 0, FG = 1 }
    public enum StationEquationType { Increasing = 0, Decreasing = 1 }
}
