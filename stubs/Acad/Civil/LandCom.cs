// Stand-in for Civil 3D's COM type libraries (Land, UiLand, Roadway, UiRoadway): the interfaces that
// the plug-in calls, the drawing settings as plain values with defaults, and the application and
// document objects over the host's documents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;
using Civil = Autodesk.Civil.DatabaseServices;

namespace Autodesk.AECC.Interop.Land
{
    // ---- settings: plain values with Civil 3D's metric defaults ----
    public partial interface IAeccSettingsPropertyLong { int Value { get; set; } }
    public partial interface AeccSettingsPropertyLong : IAeccSettingsPropertyLong { }
    public partial interface IAeccSettingsPropertyBoolean { bool Value { get; set; } }
    public partial interface AeccSettingsPropertyBoolean : IAeccSettingsPropertyBoolean { }
    public partial interface IAeccSettingsPropertyRounding { AeccRoundingType Value { get; set; } }
    public partial interface AeccSettingsPropertyRounding : IAeccSettingsPropertyRounding { }
    public partial interface IAeccSettingsPropertySign { AeccSignType Value { get; set; } }
    public partial interface AeccSettingsPropertySign : IAeccSettingsPropertySign { }
    public partial interface IAeccSettingsPropertyCoordinateUnit { AeccCoordinateUnitType Value { get; set; } }
    public partial interface AeccSettingsPropertyCoordinateUnit : IAeccSettingsPropertyCoordinateUnit { }
    public partial interface IAeccSettingsPropertyAngleUnit { AeccAngleUnitType Value { get; set; } }
    public partial interface AeccSettingsPropertyAngleUnit : IAeccSettingsPropertyAngleUnit { }
    public partial interface IAeccSettingsPropertyFormat { AeccFormatType Value { get; set; } }
    public partial interface AeccSettingsPropertyFormat : IAeccSettingsPropertyFormat { }
    public partial interface IAeccSettingsPropertyGradeSlopeFormat { AeccGradeSlopeFormatType Value { get; set; } }
    public partial interface AeccSettingsPropertyGradeSlopeFormat : IAeccSettingsPropertyGradeSlopeFormat { }
    public partial interface IAeccSettingsPropertyStationFormat { AeccStationFormatType Value { get; set; } }
    public partial interface AeccSettingsPropertyStationFormat : IAeccSettingsPropertyStationFormat { }
    public partial interface IAeccSettingsPropertyStationDelimiterCharacter { AeccStationDelimiterCharacterType Value { get; set; } }
    public partial interface AeccSettingsPropertyStationDelimiterCharacter : IAeccSettingsPropertyStationDelimiterCharacter { }
    public partial interface IAeccSettingsPropertyStationDelimiterPosition { AeccStationDelimiterPositionType Value { get; set; } }
    public partial interface AeccSettingsPropertyStationDelimiterPosition : IAeccSettingsPropertyStationDelimiterPosition { }
    public partial interface IAeccPropertyString { string Value { get; set; } }
    public partial interface AeccPropertyString : IAeccPropertyString { }

    /// <summary>One setting value; it answers every settings-property interface of its value type.</summary>
    public class SettingValue<T> : AeccSettingsPropertyLong, AeccSettingsPropertyBoolean, AeccSettingsPropertyRounding, AeccSettingsPropertySign,
        AeccSettingsPropertyCoordinateUnit, AeccSettingsPropertyAngleUnit, AeccSettingsPropertyFormat, AeccSettingsPropertyGradeSlopeFormat,
        AeccSettingsPropertyStationFormat, AeccSettingsPropertyStationDelimiterCharacter, AeccSettingsPropertyStationDelimiterPosition, AeccPropertyString
    {
        public SettingValue(T value) { Value = value; }
        public T Value { get; set; }
        int IAeccSettingsPropertyLong.Value { get { return (int)(object)Value; } set { Value = (T)(object)value; } }
        bool IAeccSettingsPropertyBoolean.Value { get { return (bool)(object)Value; } set { Value = (T)(object)value; } }
        AeccRoundingType IAeccSettingsPropertyRounding.Value { get { return (AeccRoundingType)(object)Value; } set { Value = (T)(object)value; } }
        AeccSignType IAeccSettingsPropertySign.Value { get { return (AeccSignType)(object)Value; } set { Value = (T)(object)value; } }
        AeccCoordinateUnitType IAeccSettingsPropertyCoordinateUnit.Value { get { return (AeccCoordinateUnitType)(object)Value; } set { Value = (T)(object)value; } }
        AeccAngleUnitType IAeccSettingsPropertyAngleUnit.Value { get { return (AeccAngleUnitType)(object)Value; } set { Value = (T)(object)value; } }
        AeccFormatType IAeccSettingsPropertyFormat.Value { get { return (AeccFormatType)(object)Value; } set { Value = (T)(object)value; } }
        AeccGradeSlopeFormatType IAeccSettingsPropertyGradeSlopeFormat.Value { get { return (AeccGradeSlopeFormatType)(object)Value; } set { Value = (T)(object)value; } }
        AeccStationFormatType IAeccSettingsPropertyStationFormat.Value { get { return (AeccStationFormatType)(object)Value; } set { Value = (T)(object)value; } }
        AeccStationDelimiterCharacterType IAeccSettingsPropertyStationDelimiterCharacter.Value { get { return (AeccStationDelimiterCharacterType)(object)Value; } set { Value = (T)(object)value; } }
        AeccStationDelimiterPositionType IAeccSettingsPropertyStationDelimiterPosition.Value { get { return (AeccStationDelimiterPositionType)(object)Value; } set { Value = (T)(object)value; } }
        string IAeccPropertyString.Value { get { return (string)(object)Value; } set { Value = (T)(object)value; } }
    }

    public partial interface IAeccSettingsStation
    {
        AeccSettingsPropertyCoordinateUnit Unit { get; }
        AeccSettingsPropertyLong Precision { get; }
        AeccSettingsPropertyRounding Rounding { get; }
        AeccSettingsPropertySign Sign { get; }
        AeccSettingsPropertyStationFormat Format { get; }
        AeccSettingsPropertyBoolean DropDecimalsForWholeNumbers { get; }
        AeccSettingsPropertyLong MinimumDisplayWidth { get; }
        AeccSettingsPropertyStationDelimiterCharacter StationDelimiterCharacter { get; }
        AeccSettingsPropertyStationDelimiterPosition StationDelimiterPosition { get; }
    }
    public partial interface AeccSettingsStation : IAeccSettingsStation { }
    public partial interface IAeccSettingsDistance { AeccSettingsPropertyCoordinateUnit Unit { get; } AeccSettingsPropertyLong Precision { get; } AeccSettingsPropertyRounding Rounding { get; } AeccSettingsPropertySign Sign { get; } }
    public partial interface AeccSettingsDistance : IAeccSettingsDistance { }
    public partial interface IAeccSettingsElevation { AeccSettingsPropertyCoordinateUnit Unit { get; } AeccSettingsPropertyLong Precision { get; } AeccSettingsPropertyRounding Rounding { get; } AeccSettingsPropertySign Sign { get; } }
    public partial interface AeccSettingsElevation : IAeccSettingsElevation { }
    public partial interface IAeccSettingsCoordinate { AeccSettingsPropertyCoordinateUnit Unit { get; } AeccSettingsPropertyLong Precision { get; } AeccSettingsPropertyRounding Rounding { get; } AeccSettingsPropertySign Sign { get; } }
    public partial interface AeccSettingsCoordinate : IAeccSettingsCoordinate { }
    public partial interface IAeccSettingsAngle { AeccSettingsPropertyAngleUnit Unit { get; } AeccSettingsPropertyLong Precision { get; } AeccSettingsPropertyRounding Rounding { get; } AeccSettingsPropertySign Sign { get; } AeccSettingsPropertyFormat Format { get; } }
    public partial interface AeccSettingsAngle : IAeccSettingsAngle { }
    public partial interface IAeccSettingsGradeSlope { AeccSettingsPropertyGradeSlopeFormat Format { get; } AeccSettingsPropertyLong Precision { get; } AeccSettingsPropertyRounding Rounding { get; } AeccSettingsPropertySign Sign { get; } }
    public partial interface AeccSettingsGradeSlope : IAeccSettingsGradeSlope { }
    public partial interface IAeccSettingsAmbient
    {
        AeccSettingsStation StationSettings { get; }
        AeccSettingsDistance DistanceSettings { get; }
        AeccSettingsElevation ElevationSettings { get; }
        AeccSettingsCoordinate CoordinateSettings { get; }
        AeccSettingsAngle AngleSettings { get; }
        AeccSettingsGradeSlope GradeSlopeSettings { get; }
    }
    public partial interface AeccSettingsAmbient : IAeccSettingsAmbient { }
    public partial interface IAeccSettingsUnitZone { AeccDrawingUnitType DrawingUnits { get; } }
    public partial interface AeccSettingsUnitZone : IAeccSettingsUnitZone { }
    public partial interface IAeccSettingsDrawing { AeccSettingsAmbient AmbientSettings { get; } AeccSettingsUnitZone UnitZoneSettings { get; } }
    public partial interface AeccSettingsDrawing : IAeccSettingsDrawing { }
    public partial interface IAeccSettingsAlignment { AeccSettingsAmbient AmbientSettings { get; } }
    public partial interface AeccSettingsAlignment : IAeccSettingsAlignment { }
    public partial interface IAeccSettingsSampleLine { AeccSettingsAmbient AmbientSettings { get; } AeccPropertyString NameTemplate { get; } }
    public partial interface AeccSettingsSampleLine : IAeccSettingsSampleLine { }
    public partial interface IAeccSettingsProfileStyle { AeccPropertyString Style { get; } }
    public partial interface AeccSettingsProfileStyle : IAeccSettingsProfileStyle { }
    public partial interface IAeccSettingsProfile { AeccSettingsAmbient AmbientSettings { get; } AeccSettingsProfileStyle StyleSettings { get; } }
    public partial interface AeccSettingsProfile : IAeccSettingsProfile { }
    public partial interface IAeccSettingsSurface { AeccSettingsAmbient AmbientSettings { get; } }
    public partial interface AeccSettingsSurface : IAeccSettingsSurface { }
    public partial interface IAeccSettingsRoot
    {
        AeccSettingsDrawing DrawingSettings { get; }
        AeccSettingsAlignment AlignmentSettings { get; }
        AeccSettingsProfile ProfileSettings { get; }
        AeccSettingsSampleLine SampleLineSettings { get; }
        AeccSettingsSurface SurfaceSettings { get; }
    }
    public partial interface AeccSettingsRoot : IAeccSettingsRoot { }
    public partial interface AeccSettings : IAeccSettingsRoot { }

    /// <summary>The drawing's Civil settings: one set of ambient values that every feature's settings share.</summary>
    public class CivilSettings : AeccSettings, AeccSettingsRoot, AeccSettingsDrawing, AeccSettingsAlignment, AeccSettingsProfile, AeccSettingsSampleLine, AeccSettingsSurface,
        AeccSettingsAmbient, AeccSettingsUnitZone, AeccSettingsProfileStyle,
        AeccSettingsStation, AeccSettingsDistance, AeccSettingsElevation, AeccSettingsCoordinate, AeccSettingsAngle, AeccSettingsGradeSlope
    {
        public readonly SettingValue<AeccCoordinateUnitType> Unit = new SettingValue<AeccCoordinateUnitType>(AeccCoordinateUnitType.aecc13CoordUnitMeter);
        public readonly SettingValue<int> Precision = new SettingValue<int>(3);
        public readonly SettingValue<int> StationPrecision = new SettingValue<int>(2);
        public readonly SettingValue<int> AnglePrecision = new SettingValue<int>(4);
        public readonly SettingValue<AeccRoundingType> Rounding = new SettingValue<AeccRoundingType>(AeccRoundingType.aecc13RndTDecimal);
        public readonly SettingValue<AeccSignType> Sign = new SettingValue<AeccSignType>(AeccSignType.aecc13SgTMinus);
        public readonly SettingValue<AeccStationFormatType> StationFormat = new SettingValue<AeccStationFormatType>(AeccStationFormatType.aecc13StFmtPrimary);
        public readonly SettingValue<bool> DropDecimals = new SettingValue<bool>(false);
        public readonly SettingValue<int> MinimumDisplayWidth = new SettingValue<int>(0);
        public readonly SettingValue<AeccStationDelimiterCharacterType> DelimiterCharacter = new SettingValue<AeccStationDelimiterCharacterType>(AeccStationDelimiterCharacterType.aecc13StndDelimCharPlus);
        public readonly SettingValue<AeccStationDelimiterPositionType> DelimiterPosition = new SettingValue<AeccStationDelimiterPositionType>(AeccStationDelimiterPositionType.aecc13StndDelimPosTrillions);
        public readonly SettingValue<AeccAngleUnitType> AngleUnit = new SettingValue<AeccAngleUnitType>(AeccAngleUnitType.aecc13AngUnitDegree);
        public readonly SettingValue<AeccFormatType> AngleFormat = new SettingValue<AeccFormatType>(AeccFormatType.aecc13FmtDegMinSec);
        public readonly SettingValue<AeccGradeSlopeFormatType> GradeFormat = new SettingValue<AeccGradeSlopeFormatType>(AeccGradeSlopeFormatType.aecc13GrdSlpTPercent);
        public readonly SettingValue<string> SampleLineNameTemplate = new SettingValue<string>("SL-<[Next Counter(CP)]>");
        public readonly SettingValue<string> ProfileStyle = new SettingValue<string>("Standard");
        public AeccDrawingUnitType DrawingUnits { get; set; } = AeccDrawingUnitType.aecc13DwgUnitMeter;

        public AeccSettingsDrawing DrawingSettings { get { return this; } }
        /// <summary>
        /// Every feature's settings, the ambient, unit-zone and profile-style settings included,
        /// return this one object. A value changed through AlignmentSettings therefore also changes
        /// DrawingSettings and every other feature's values, unlike Civil 3D, where a feature's
        /// settings can override the drawing's.
        /// </summary>
        public AeccSettingsAlignment AlignmentSettings { get { return this; } }
        public AeccSettingsProfile ProfileSettings { get { return this; } }
        public AeccSettingsSampleLine SampleLineSettings { get { return this; } }
        public AeccSettingsSurface SurfaceSettings { get { return this; } }
        public AeccSettingsAmbient AmbientSettings { get { return this; } }
        public AeccSettingsUnitZone UnitZoneSettings { get { return this; } }
        public AeccSettingsProfileStyle StyleSettings { get { return this; } }
        public AeccPropertyString NameTemplate { get { return SampleLineNameTemplate; } }
        AeccPropertyString IAeccSettingsProfileStyle.Style { get { return ProfileStyle; } }
        public AeccSettingsStation StationSettings { get { return this; } }
        public AeccSettingsDistance DistanceSettings { get { return this; } }
        public AeccSettingsElevation ElevationSettings { get { return this; } }
        public AeccSettingsCoordinate CoordinateSettings { get { return this; } }
        public AeccSettingsAngle AngleSettings { get { return this; } }
        public AeccSettingsGradeSlope GradeSlopeSettings { get { return this; } }

        /// <summary>
        /// Station, distance, elevation and coordinate settings all hand back the same Unit object,
        /// and every kind shares Rounding and Sign. Setting the unit or rounding for one kind sets
        /// it for all, unlike Civil 3D, where each kind keeps its own unit, rounding and sign.
        /// </summary>
        AeccSettingsPropertyCoordinateUnit IAeccSettingsStation.Unit { get { return Unit; } }
        AeccSettingsPropertyLong IAeccSettingsStation.Precision { get { return StationPrecision; } }
        AeccSettingsPropertyRounding IAeccSettingsStation.Rounding { get { return Rounding; } }
        AeccSettingsPropertySign IAeccSettingsStation.Sign { get { return Sign; } }
        AeccSettingsPropertyStationFormat IAeccSettingsStation.Format { get { return StationFormat; } }
        AeccSettingsPropertyBoolean IAeccSettingsStation.DropDecimalsForWholeNumbers { get { return DropDecimals; } }
        AeccSettingsPropertyLong IAeccSettingsStation.MinimumDisplayWidth { get { return MinimumDisplayWidth; } }
        AeccSettingsPropertyStationDelimiterCharacter IAeccSettingsStation.StationDelimiterCharacter { get { return DelimiterCharacter; } }
        AeccSettingsPropertyStationDelimiterPosition IAeccSettingsStation.StationDelimiterPosition { get { return DelimiterPosition; } }
        AeccSettingsPropertyCoordinateUnit IAeccSettingsDistance.Unit { get { return Unit; } }
        /// <summary>
        /// Distance, elevation, coordinate and grade/slope precision all return the one Precision
        /// value, so changing any of them changes the other three, whereas Civil 3D keeps a
        /// separate precision for each; only station and angle precision are separate here.
        /// </summary>
        AeccSettingsPropertyLong IAeccSettingsDistance.Precision { get { return Precision; } }
        AeccSettingsPropertyRounding IAeccSettingsDistance.Rounding { get { return Rounding; } }
        AeccSettingsPropertySign IAeccSettingsDistance.Sign { get { return Sign; } }
        AeccSettingsPropertyCoordinateUnit IAeccSettingsElevation.Unit { get { return Unit; } }
        AeccSettingsPropertyLong IAeccSettingsElevation.Precision { get { return Precision; } }
        AeccSettingsPropertyRounding IAeccSettingsElevation.Rounding { get { return Rounding; } }
        AeccSettingsPropertySign IAeccSettingsElevation.Sign { get { return Sign; } }
        AeccSettingsPropertyCoordinateUnit IAeccSettingsCoordinate.Unit { get { return Unit; } }
        AeccSettingsPropertyLong IAeccSettingsCoordinate.Precision { get { return Precision; } }
        AeccSettingsPropertyRounding IAeccSettingsCoordinate.Rounding { get { return Rounding; } }
        AeccSettingsPropertySign IAeccSettingsCoordinate.Sign { get { return Sign; } }
        AeccSettingsPropertyAngleUnit IAeccSettingsAngle.Unit { get { return AngleUnit; } }
        AeccSettingsPropertyLong IAeccSettingsAngle.Precision { get { return AnglePrecision; } }
        AeccSettingsPropertyRounding IAeccSettingsAngle.Rounding { get { return Rounding; } }
        AeccSettingsPropertySign IAeccSettingsAngle.Sign { get { return Sign; } }
        AeccSettingsPropertyFormat IAeccSettingsAngle.Format { get { return AngleFormat; } }
        AeccSettingsPropertyGradeSlopeFormat IAeccSettingsGradeSlope.Format { get { return GradeFormat; } }
        AeccSettingsPropertyLong IAeccSettingsGradeSlope.Precision { get { return Precision; } }
        AeccSettingsPropertyRounding IAeccSettingsGradeSlope.Rounding { get { return Rounding; } }
        AeccSettingsPropertySign IAeccSettingsGradeSlope.Sign { get { return Sign; } }

        /// <summary>A station as the settings write it: e.g. 1+234.56 (delimiter before the thousands).</summary>
        public string FormatStation(double station)
        {
            // Only station precision and the delimiter character and position shape the text.
            // Rounding type, sign, station format, drop-decimals and minimum display width are
            // read by nothing here, so changing them leaves the result as it is, unlike station
            // text in Civil 3D, which follows those settings.
            int prec = StationPrecision.Value;
            double v = Math.Round(Math.Abs(station), prec);
            int digits = (int)DelimiterPosition.Value;
            double unit = Math.Pow(10, digits);
            long major = (long)Math.Floor(v / unit + 1e-9);
            double minor = v - major * unit;
            string delim = DelimiterCharacter.Value == AeccStationDelimiterCharacterType.aecc13StndDelimCharMinus ? "-" : DelimiterCharacter.Value == AeccStationDelimiterCharacterType.aecc13StndDelimCharSpace ? " " : "+";
            string minorText = minor.ToString("F" + prec, CultureInfo.InvariantCulture).PadLeft(digits + (prec > 0 ? prec + 1 : 0), '0');
            return (station < 0 ? "-" : "") + major + delim + minorText;
        }
    }

    // ---- alignments ----
    public partial interface IAeccLandFeature : IAcadEntity
    {
        string Name { get; set; }
        string Description { get; set; }
        string DisplayName { get; }
    }

    public partial interface IAeccAlignmentEntity
    {
        int Id { get; }
        AeccAlignmentEntityType Type { get; }
        double StartingStation { get; }
        double EndingStation { get; }
        double Length { get; }
        int EntityBefore { get; }
        int EntityAfter { get; }
        AeccAlignmentConstraint Constraint { get; }
    }
    public partial interface AeccAlignmentEntity : IAeccAlignmentEntity { }
    public partial interface IAeccAlignmentCurve : IAeccAlignmentEntity { }
    public partial interface AeccAlignmentCurve : IAeccAlignmentCurve { }
    public partial interface IAeccAlignmentTangent : IAeccAlignmentCurve { double Direction { get; } object StartPoint { get; } object EndPoint { get; } }
    public partial interface AeccAlignmentTangent : IAeccAlignmentTangent, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentArc : IAeccAlignmentCurve
    {
        double Radius { get; }
        bool Clockwise { get; }
        double Delta { get; }
        double DeflectedAngle { get; }
        double StartDirection { get; }
        double EndDirection { get; }
        object CenterPoint { get; }
        object StartPoint { get; }
        object EndPoint { get; }
    }
    public partial interface AeccAlignmentArc : IAeccAlignmentArc, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentSpiral : IAeccAlignmentCurve { double A { get; } double StartDirection { get; } double EndDirection { get; } }
    public partial interface AeccAlignmentSpiral : IAeccAlignmentSpiral, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentSCSGroup : IAeccAlignmentCurve { AeccAlignmentArc Arc { get; } AeccAlignmentSpiral SpiralIn { get; } AeccAlignmentSpiral SpiralOut { get; } }
    public partial interface AeccAlignmentSCSGroup : IAeccAlignmentSCSGroup, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentEntities : IEnumerable
    {
        int Count { get; }
        AeccAlignmentEntity Item(int index);
        AeccAlignmentEntity EntityAtId(int id);
    }
    public partial interface AeccAlignmentEntities : IAeccAlignmentEntities { }

    public partial interface IAeccAlignmentStation { double Station { get; } double Easting { get; } double Northing { get; } AeccGeometryPointType GeometryPointType { get; } }
    public partial interface AeccAlignmentStation : IAeccAlignmentStation { }
    public partial interface IAeccAlignmentStations : IEnumerable { int Count { get; } AeccAlignmentStation Item(int index); }
    public partial interface AeccAlignmentStations : IAeccAlignmentStations { }
    public partial interface IAeccStationEquation { double RawStationBack { get; } double StationBack { get; } double StationAhead { get; } AeccStationEquationType Type { get; } }
    public partial interface AeccStationEquation : IAeccStationEquation { }
    public partial interface IAeccStationEquations : IEnumerable { int Count { get; } AeccStationEquation Item(int index); }
    public partial interface AeccStationEquations : IAeccStationEquations { }

    public partial interface IAeccAlignment : IAeccLandFeature
    {
        double StartingStation { get; }
        double EndingStation { get; }
        double Length { get; }
        AeccAlignmentEntities Entities { get; }
        AeccStationEquations StationEquations { get; }
        object ReferencePoint { get; set; }
        double ReferencePointStation { get; set; }
        string GetStationStringWithEquations(double station);
        void PointLocation(double station, double offset, out double easting, out double northing);
        AeccAlignmentReturnValue PointLocationEx(double station, double offset, double tolerance, out double easting, out double northing, out double bearing);
        void StationOffset(double easting, double northing, ref double station, ref double offset);
        AeccAlignmentStations GetStations(AeccStationType stationType, double majorInterval, double minorInterval);
        object GetLWPolyline();
    }
    public partial interface AeccAlignment : IAeccAlignment { }
    public partial interface IAeccAlignments : IEnumerable { int Count { get; } AeccAlignment Item(object index); }
    public partial interface AeccAlignments : IAeccAlignments { }
    public partial interface IAeccSite : IAcadObject { string Name { get; set; } AeccAlignments Alignments { get; } }
    public partial interface AeccSite : IAeccSite { }
    public partial interface IAeccSites : IEnumerable { int Count { get; } AeccSite Item(object index); }
    public partial interface AeccSites : IAeccSites { }

    /// <summary>An alignment object made without a drawing (as tlbimp lets code do); it holds no geometry.</summary>
    public class AeccAlignmentClass : global::Autodesk.Civil.DatabaseServices.Alignment { }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument : IAcadDocument
    {
        AeccSettingsRoot Settings { get; }
        AeccAlignments AlignmentsSiteless { get; }
        AeccSites Sites { get; }
    }
    public partial interface AeccDocument : IAeccDocument { }
    public partial interface IAeccDocuments : IEnumerable { int Count { get; } AeccDocument Open(string fileName, bool readOnly = false, object password = null); }
    public partial interface AeccDocuments : IAeccDocuments { }
    public partial interface IAeccApplication { AcadDocument ActiveDocument { get; } AeccDocuments Documents { get; } void Init(AcadApplication application); }
    public partial interface AeccApplication : IAeccApplication { }
    /// <summary>Civil 3D's land application object over the AutoCAD application.</summary>
    public class AeccApplicationClass : AeccApplication
    {
        AcadApplication acad;
        public void Init(AcadApplication application) { acad = application; }
        public AcadDocument ActiveDocument { get { return acad == null ? null : acad.ActiveDocument; } }
        public AeccDocuments Documents { get { return new DocumentsImpl(); } }
        class DocumentsImpl : AeccDocuments
        {
            public int Count { get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count; } }
            /// <summary>
            /// The password argument is ignored, and the drawing is opened through the host's
            /// document manager with only the file name and read-only flag, unlike Civil 3D's Open,
            /// which passes a password on for a protected drawing.
            /// </summary>
            public AeccDocument Open(string fileName, bool readOnly = false, object password = null)
            { return AcadDocumentImpl.For(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Open(fileName, readOnly)); }
            public IEnumerator GetEnumerator() { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Cast<Autodesk.AutoCAD.ApplicationServices.Document>().Select(AcadDocumentImpl.For).ToList().GetEnumerator(); }
        }
    }
}


namespace Autodesk.AECC.Interop.UiRoadway
{
    public partial interface IAeccRoadwayDocument : Autodesk.AECC.Interop.UiLand.IAeccDocument { }
    public partial interface AeccRoadwayDocument : IAeccRoadwayDocument { }
    public partial interface IAeccRoadwayApplication { AeccRoadwayDocument ActiveDocument { get; } void Init(AcadApplication application); }
    public partial interface AeccRoadwayApplication : IAeccRoadwayApplication { }
    /// <summary>Civil 3D's roadway application object over the AutoCAD application.</summary>
    public class AeccRoadwayApplicationClass : AeccRoadwayApplication
    {
        AcadApplication acad;
        public void Init(AcadApplication application) { acad = application; }
        public AeccRoadwayDocument ActiveDocument { get { return acad == null ? null : (AeccRoadwayDocument)acad.ActiveDocument; } }
    }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public class AeccUiLandApplication : AeccApplicationClass { }
}
