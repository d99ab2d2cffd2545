// Stand-in for Civil 3D's COM and .NET enumerations that the plug-in names. Where the code uses two
// families of names for one value (older and newer type libraries), both stand for the same value.
namespace Autodesk.AECC.Interop.Land
{
    public enum AeccAlignmentConstraint { AeccConstraintFixed = 0, AeccConstraintFloat = 1, AeccConstraintFree = 2, AeccConstraintArc = 3 }
    public enum AeccAlignmentEntityType
    {
        AeccAlignmentTangent = 1, AeccAlignmentArc = 2, AeccAlignmentSpiral = 3, AeccAlignmentSCSGroup = 4,
        AeccAlignmentParabolaAsymSymTan2Qd = 20, AeccAlignmentParabolaAsymSymQd2Tan = 21, AeccAlignmentParabolaSymTan2Qd2Tan = 22,
        AeccAlignmentParabolaAsymTan2Qd2Tan = 23, AeccAlignmentParabolaAsymSymTan2SymQd2Tan = 24, AeccAlignmentParabolaAsymSymTan2AsymQd2Tan = 25,
        AeccAlignmentParabolaSymTan2AsymQd2Tan = 26, AeccAlignmentParabolaSymTan2SymQd2Tan = 27, AeccAlignmentParabolaAsymTan2AsymQd2Tan = 28,
        AeccAlignmentParabolaSymCircle = 29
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
    public enum AeccStationDelimiterPositionType { aecc13StndDelimPosHundreds = 0, aecc13StndDelimPosThousands = 1, aecc13StndDelimPosTenThousands = 2, aecc13StndDelimPosHundredThousands = 3, aecc13StndDelimPosMillions = 4, aecc13StndDelimPosTrillions = 5 }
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
