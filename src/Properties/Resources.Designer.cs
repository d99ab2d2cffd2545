namespace BelriRio.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelriRio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AeccBasePickPopup {
            get {
                object obj = ResourceManager.GetObject("AeccBasePickPopup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CopyLabelComponent {
            get {
                object obj = ResourceManager.GetObject("CopyLabelComponent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CreateSampleLineGroup {
            get {
                object obj = ResourceManager.GetObject("CreateSampleLineGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DeleteLabelComponent {
            get {
                object obj = ResourceManager.GetObject("DeleteLabelComponent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorBlockNameMissed {
            get {
                return ResourceManager.GetString("ErrorBlockNameMissed", resourceCulture);
            }
        }
        
        internal static string ErrorDupLabName {
            get {
                return ResourceManager.GetString("ErrorDupLabName", resourceCulture);
            }
        }
        
        internal static string ErrorDuplicateName {
            get {
                return ResourceManager.GetString("ErrorDuplicateName", resourceCulture);
            }
        }
        
        internal static string ErrorDuplicateSampleLineName {
            get {
                return ResourceManager.GetString("ErrorDuplicateSampleLineName", resourceCulture);
            }
        }
        
        internal static string ErrorDuplicateSLGName {
            get {
                return ResourceManager.GetString("ErrorDuplicateSLGName", resourceCulture);
            }
        }
        
        internal static string ErrorExecutionError {
            get {
                return ResourceManager.GetString("ErrorExecutionError", resourceCulture);
            }
        }
        
        internal static string ErrorImpLandsUseLable {
            get {
                return ResourceManager.GetString("ErrorImpLandsUseLable", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidAngleValue {
            get {
                return ResourceManager.GetString("ErrorInvalidAngleValue", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidBlockName {
            get {
                return ResourceManager.GetString("ErrorInvalidBlockName", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidDimensionStyle {
            get {
                return ResourceManager.GetString("ErrorInvalidDimensionStyle", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidFileFormat {
            get {
                return ResourceManager.GetString("ErrorInvalidFileFormat", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidFileName {
            get {
                return ResourceManager.GetString("ErrorInvalidFileName", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidFilePath {
            get {
                return ResourceManager.GetString("ErrorInvalidFilePath", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidGroupNumber {
            get {
                return ResourceManager.GetString("ErrorInvalidGroupNumber", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidStations {
            get {
                return ResourceManager.GetString("ErrorInvalidStations", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidTextStyle {
            get {
                return ResourceManager.GetString("ErrorInvalidTextStyle", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidValue {
            get {
                return ResourceManager.GetString("ErrorInvalidValue", resourceCulture);
            }
        }
        
        internal static string ErrorNegativeValue {
            get {
                return ResourceManager.GetString("ErrorNegativeValue", resourceCulture);
            }
        }
        
        internal static string ErrorNoCorridor {
            get {
                return ResourceManager.GetString("ErrorNoCorridor", resourceCulture);
            }
        }
        
        internal static string ErrorNoTextEntity {
            get {
                return ResourceManager.GetString("ErrorNoTextEntity", resourceCulture);
            }
        }
        
        internal static string ErrorNotImpPavementReport {
            get {
                return ResourceManager.GetString("ErrorNotImpPavementReport", resourceCulture);
            }
        }
        
        internal static string ErrorOutOfStationRange {
            get {
                return ResourceManager.GetString("ErrorOutOfStationRange", resourceCulture);
            }
        }
        
        internal static string ErrorStationNotResolved {
            get {
                return ResourceManager.GetString("ErrorStationNotResolved", resourceCulture);
            }
        }
        
        internal static string ErrorUnknown {
            get {
                return ResourceManager.GetString("ErrorUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FileSelection {
            get {
                object obj = ResourceManager.GetObject("FileSelection", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Button_Dropdown {
            get {
                object obj = ResourceManager.GetObject("IMG_Button_Dropdown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_DotDotDot {
            get {
                object obj = ResourceManager.GetObject("IMG_DotDotDot", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IMG_Fishbone {
            get {
                object obj = ResourceManager.GetObject("IMG_Fishbone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Generic_Add {
            get {
                object obj = ResourceManager.GetObject("IMG_Generic_Add", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Generic_Delete {
            get {
                object obj = ResourceManager.GetObject("IMG_Generic_Delete", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Generic_Lock {
            get {
                object obj = ResourceManager.GetObject("IMG_Generic_Lock", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Generic_Pick_Object {
            get {
                object obj = ResourceManager.GetObject("IMG_Generic_Pick_Object", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IMG_GridTypeCustomized {
            get {
                object obj = ResourceManager.GetObject("IMG_GridTypeCustomized", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IMG_GridTypeOrthogonal {
            get {
                object obj = ResourceManager.GetObject("IMG_GridTypeOrthogonal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IMG_GridTypeParallel {
            get {
                object obj = ResourceManager.GetObject("IMG_GridTypeParallel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Style_Create_Copy {
            get {
                object obj = ResourceManager.GetObject("IMG_Style_Create_Copy", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Style_Create_New {
            get {
                object obj = ResourceManager.GetObject("IMG_Style_Create_New", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Style_Delete {
            get {
                object obj = ResourceManager.GetObject("IMG_Style_Delete", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon IMG_Style_Edit {
            get {
                object obj = ResourceManager.GetObject("IMG_Style_Edit", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lscCreateBlock_ {
            get {
                object obj = ResourceManager.GetObject("lscCreateBlock_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lscCreateDimension_ {
            get {
                object obj = ResourceManager.GetObject("lscCreateDimension_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lscCreateLine_ {
            get {
                object obj = ResourceManager.GetObject("lscCreateLine_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lscCreateRefText {
            get {
                object obj = ResourceManager.GetObject("lscCreateRefText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lscCreateText_ {
            get {
                object obj = ResourceManager.GetObject("lscCreateText_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string NameAccumulation {
            get {
                return ResourceManager.GetString("NameAccumulation", resourceCulture);
            }
        }
        
        internal static string NameAddtionalSampleControls {
            get {
                return ResourceManager.GetString("NameAddtionalSampleControls", resourceCulture);
            }
        }
        
        internal static string NameAlignment {
            get {
                return ResourceManager.GetString("NameAlignment", resourceCulture);
            }
        }
        
        internal static string NameAmountOfPIPointsForEach1Km {
            get {
                return ResourceManager.GetString("NameAmountOfPIPointsForEach1Km", resourceCulture);
            }
        }
        
        internal static string NameAmountOfPVIPointsForEach1Km {
            get {
                return ResourceManager.GetString("NameAmountOfPVIPointsForEach1Km", resourceCulture);
            }
        }
        
        internal static string NameAnchorComponentGridLine {
            get {
                return ResourceManager.GetString("NameAnchorComponentGridLine", resourceCulture);
            }
        }
        
        internal static string NameAnchorComponentGridPoint {
            get {
                return ResourceManager.GetString("NameAnchorComponentGridPoint", resourceCulture);
            }
        }
        
        internal static string NameAnchorPointGridLineMidPoint {
            get {
                return ResourceManager.GetString("NameAnchorPointGridLineMidPoint", resourceCulture);
            }
        }
        
        internal static string NameAnchorPointGridPoint {
            get {
                return ResourceManager.GetString("NameAnchorPointGridPoint", resourceCulture);
            }
        }
        
        internal static string NameAnchorStation {
            get {
                return ResourceManager.GetString("NameAnchorStation", resourceCulture);
            }
        }
        
        internal static string NameAnd {
            get {
                return ResourceManager.GetString("NameAnd", resourceCulture);
            }
        }
        
        internal static string NameAngle {
            get {
                return ResourceManager.GetString("NameAngle", resourceCulture);
            }
        }
        
        internal static string NameArc {
            get {
                return ResourceManager.GetString("NameArc", resourceCulture);
            }
        }
        
        internal static string NameAtHorizontalGeometryPoints {
            get {
                return ResourceManager.GetString("NameAtHorizontalGeometryPoints", resourceCulture);
            }
        }
        
        internal static string NameAtMidpointOfArcCurve {
            get {
                return ResourceManager.GetString("NameAtMidpointOfArcCurve", resourceCulture);
            }
        }
        
        internal static string NameAtSurfaceSlopeChangePoints {
            get {
                return ResourceManager.GetString("NameAtSurfaceSlopeChangePoints", resourceCulture);
            }
        }
        
        internal static string NameAtTheImportedStationFile {
            get {
                return ResourceManager.GetString("NameAtTheImportedStationFile", resourceCulture);
            }
        }
        
        internal static string NameBiggestLongSlope {
            get {
                return ResourceManager.GetString("NameBiggestLongSlope", resourceCulture);
            }
        }
        
        internal static string NameBrokenChain {
            get {
                return ResourceManager.GetString("NameBrokenChain", resourceCulture);
            }
        }
        
        internal static string NameCategoryGeneral {
            get {
                return ResourceManager.GetString("NameCategoryGeneral", resourceCulture);
            }
        }
        
        internal static string NameCategoryLine {
            get {
                return ResourceManager.GetString("NameCategoryLine", resourceCulture);
            }
        }
        
        internal static string NameComputation {
            get {
                return ResourceManager.GetString("NameComputation", resourceCulture);
            }
        }
        
        internal static string NameConcave {
            get {
                return ResourceManager.GetString("NameConcave", resourceCulture);
            }
        }
        
        internal static string NameContinuous {
            get {
                return ResourceManager.GetString("NameContinuous", resourceCulture);
            }
        }
        
        internal static string NameConversion {
            get {
                return ResourceManager.GetString("NameConversion", resourceCulture);
            }
        }
        
        internal static string NameConvex {
            get {
                return ResourceManager.GetString("NameConvex", resourceCulture);
            }
        }
        
        internal static string NameCoordinate {
            get {
                return ResourceManager.GetString("NameCoordinate", resourceCulture);
            }
        }
        
        internal static string NameCorridor {
            get {
                return ResourceManager.GetString("NameCorridor", resourceCulture);
            }
        }
        
        internal static string NameCorridorBoundaryLayer {
            get {
                return ResourceManager.GetString("NameCorridorBoundaryLayer", resourceCulture);
            }
        }
        
        internal static string NameCorridorLabel {
            get {
                return ResourceManager.GetString("NameCorridorLabel", resourceCulture);
            }
        }
        
        internal static string NameCurve {
            get {
                return ResourceManager.GetString("NameCurve", resourceCulture);
            }
        }
        
        internal static string NameCurvesLengthPercentageOfTotalLength {
            get {
                return ResourceManager.GetString("NameCurvesLengthPercentageOfTotalLength", resourceCulture);
            }
        }
        
        internal static string NameCut {
            get {
                return ResourceManager.GetString("NameCut", resourceCulture);
            }
        }
        
        internal static string NameDate {
            get {
                return ResourceManager.GetString("NameDate", resourceCulture);
            }
        }
        
        internal static string NameDay {
            get {
                return ResourceManager.GetString("NameDay", resourceCulture);
            }
        }
        
        internal static string NameDecrease {
            get {
                return ResourceManager.GetString("NameDecrease", resourceCulture);
            }
        }
        
        internal static string NameDirection {
            get {
                return ResourceManager.GetString("NameDirection", resourceCulture);
            }
        }
        
        internal static string NameDistance {
            get {
                return ResourceManager.GetString("NameDistance", resourceCulture);
            }
        }
        
        internal static string NameEast {
            get {
                return ResourceManager.GetString("NameEast", resourceCulture);
            }
        }
        
        internal static string NameEdgeLenth {
            get {
                return ResourceManager.GetString("NameEdgeLenth", resourceCulture);
            }
        }
        
        internal static string NameEGElevation {
            get {
                return ResourceManager.GetString("NameEGElevation", resourceCulture);
            }
        }
        
        internal static string NameElevationReport {
            get {
                return ResourceManager.GetString("NameElevationReport", resourceCulture);
            }
        }
        
        internal static string NameEndStation {
            get {
                return ResourceManager.GetString("NameEndStation", resourceCulture);
            }
        }
        
        internal static string NameExist {
            get {
                return ResourceManager.GetString("NameExist", resourceCulture);
            }
        }
        
        internal static string NameFactor {
            get {
                return ResourceManager.GetString("NameFactor", resourceCulture);
            }
        }
        
        internal static string NameFalse {
            get {
                return ResourceManager.GetString("NameFalse", resourceCulture);
            }
        }
        
        internal static string NameFeatureLine1 {
            get {
                return ResourceManager.GetString("NameFeatureLine1", resourceCulture);
            }
        }
        
        internal static string NameFeatureLine2 {
            get {
                return ResourceManager.GetString("NameFeatureLine2", resourceCulture);
            }
        }
        
        internal static string NameFeatureLinesMid {
            get {
                return ResourceManager.GetString("NameFeatureLinesMid", resourceCulture);
            }
        }
        
        internal static string NameFGElevation {
            get {
                return ResourceManager.GetString("NameFGElevation", resourceCulture);
            }
        }
        
        internal static string NameFileName {
            get {
                return ResourceManager.GetString("NameFileName", resourceCulture);
            }
        }
        
        internal static string NameFill {
            get {
                return ResourceManager.GetString("NameFill", resourceCulture);
            }
        }
        
        internal static string NameFillCutHeight {
            get {
                return ResourceManager.GetString("NameFillCutHeight", resourceCulture);
            }
        }
        
        internal static string NameFirst {
            get {
                return ResourceManager.GetString("NameFirst", resourceCulture);
            }
        }
        
        internal static string NameFromAlignmentStart {
            get {
                return ResourceManager.GetString("NameFromAlignmentStart", resourceCulture);
            }
        }
        
        internal static string NameHorizontal {
            get {
                return ResourceManager.GetString("NameHorizontal", resourceCulture);
            }
        }
        
        internal static string NameInclude {
            get {
                return ResourceManager.GetString("NameInclude", resourceCulture);
            }
        }
        
        internal static string NameIncrease {
            get {
                return ResourceManager.GetString("NameIncrease", resourceCulture);
            }
        }
        
        internal static string NameIntersection {
            get {
                return ResourceManager.GetString("NameIntersection", resourceCulture);
            }
        }
        
        internal static string NameIsInvalid {
            get {
                return ResourceManager.GetString("NameIsInvalid", resourceCulture);
            }
        }
        
        internal static string NameLabelBlock {
            get {
                return ResourceManager.GetString("NameLabelBlock", resourceCulture);
            }
        }
        
        internal static string NameLabelContentGridLineSlope {
            get {
                return ResourceManager.GetString("NameLabelContentGridLineSlope", resourceCulture);
            }
        }
        
        internal static string NameLabelContentGridLineWidth {
            get {
                return ResourceManager.GetString("NameLabelContentGridLineWidth", resourceCulture);
            }
        }
        
        internal static string NameLabelContentGridPointElevation {
            get {
                return ResourceManager.GetString("NameLabelContentGridPointElevation", resourceCulture);
            }
        }
        
        internal static string NameLabelDimension {
            get {
                return ResourceManager.GetString("NameLabelDimension", resourceCulture);
            }
        }
        
        internal static string NameLabelLine {
            get {
                return ResourceManager.GetString("NameLabelLine", resourceCulture);
            }
        }
        
        internal static string NameLabelProperties {
            get {
                return ResourceManager.GetString("NameLabelProperties", resourceCulture);
            }
        }
        
        internal static string NameLabelReferenceText {
            get {
                return ResourceManager.GetString("NameLabelReferenceText", resourceCulture);
            }
        }
        
        internal static string NameLabelStaticText {
            get {
                return ResourceManager.GetString("NameLabelStaticText", resourceCulture);
            }
        }
        
        internal static string NameLandsUseTable {
            get {
                return ResourceManager.GetString("NameLandsUseTable", resourceCulture);
            }
        }
        
        internal static string NameLeft {
            get {
                return ResourceManager.GetString("NameLeft", resourceCulture);
            }
        }
        
        internal static string NameLeftBoundary {
            get {
                return ResourceManager.GetString("NameLeftBoundary", resourceCulture);
            }
        }
        
        internal static string NameLeftSwathWidth {
            get {
                return ResourceManager.GetString("NameLeftSwathWidth", resourceCulture);
            }
        }
        
        internal static string NameLength {
            get {
                return ResourceManager.GetString("NameLength", resourceCulture);
            }
        }
        
        internal static string NameLine {
            get {
                return ResourceManager.GetString("NameLine", resourceCulture);
            }
        }
        
        internal static string NameLineCurveAndAngleReport {
            get {
                return ResourceManager.GetString("NameLineCurveAndAngleReport", resourceCulture);
            }
        }
        
        internal static string NameLineSegment {
            get {
                return ResourceManager.GetString("NameLineSegment", resourceCulture);
            }
        }
        
        internal static string NameLongChain {
            get {
                return ResourceManager.GetString("NameLongChain", resourceCulture);
            }
        }
        
        internal static string NameLongestLengthOfTangent {
            get {
                return ResourceManager.GetString("NameLongestLengthOfTangent", resourceCulture);
            }
        }
        
        internal static string NameMainPoint {
            get {
                return ResourceManager.GetString("NameMainPoint", resourceCulture);
            }
        }
        
        internal static string NameMaximumSlopeChange {
            get {
                return ResourceManager.GetString("NameMaximumSlopeChange", resourceCulture);
            }
        }
        
        internal static string NameMeasureStation {
            get {
                return ResourceManager.GetString("NameMeasureStation", resourceCulture);
            }
        }
        
        internal static string NameMiddle {
            get {
                return ResourceManager.GetString("NameMiddle", resourceCulture);
            }
        }
        
        internal static string NameMiddllePoint {
            get {
                return ResourceManager.GetString("NameMiddllePoint", resourceCulture);
            }
        }
        
        internal static string NameMileage {
            get {
                return ResourceManager.GetString("NameMileage", resourceCulture);
            }
        }
        
        internal static string NameMonth {
            get {
                return ResourceManager.GetString("NameMonth", resourceCulture);
            }
        }
        
        internal static string NameName {
            get {
                return ResourceManager.GetString("NameName", resourceCulture);
            }
        }
        
        internal static string NameNoAlignment {
            get {
                return ResourceManager.GetString("NameNoAlignment", resourceCulture);
            }
        }
        
        internal static string NameNoProfileIn {
            get {
                return ResourceManager.GetString("NameNoProfileIn", resourceCulture);
            }
        }
        
        internal static string NameNorth {
            get {
                return ResourceManager.GetString("NameNorth", resourceCulture);
            }
        }
        
        internal static string NameNoVerticalCurveIn {
            get {
                return ResourceManager.GetString("NameNoVerticalCurveIn", resourceCulture);
            }
        }
        
        internal static string NameNumber {
            get {
                return ResourceManager.GetString("NameNumber", resourceCulture);
            }
        }
        
        internal static string NameOr {
            get {
                return ResourceManager.GetString("NameOr", resourceCulture);
            }
        }
        
        internal static string NameOriRefObject {
            get {
                return ResourceManager.GetString("NameOriRefObject", resourceCulture);
            }
        }
        
        internal static string NameOriRefWCS {
            get {
                return ResourceManager.GetString("NameOriRefWCS", resourceCulture);
            }
        }
        
        internal static string NameOuterDistance {
            get {
                return ResourceManager.GetString("NameOuterDistance", resourceCulture);
            }
        }
        
        internal static string NameOutOfRange {
            get {
                return ResourceManager.GetString("NameOutOfRange", resourceCulture);
            }
        }
        
        internal static string NameParameter {
            get {
                return ResourceManager.GetString("NameParameter", resourceCulture);
            }
        }
        
        internal static string NamePavementTable {
            get {
                return ResourceManager.GetString("NamePavementTable", resourceCulture);
            }
        }
        
        internal static string NamePointListReport {
            get {
                return ResourceManager.GetString("NamePointListReport", resourceCulture);
            }
        }
        
        internal static string NamePointName {
            get {
                return ResourceManager.GetString("NamePointName", resourceCulture);
            }
        }
        
        internal static string NameProfile {
            get {
                return ResourceManager.GetString("NameProfile", resourceCulture);
            }
        }
        
        internal static string NameProjecStatisticsReport {
            get {
                return ResourceManager.GetString("NameProjecStatisticsReport", resourceCulture);
            }
        }
        
        internal static string NamePropAnchorPoint {
            get {
                return ResourceManager.GetString("NamePropAnchorPoint", resourceCulture);
            }
        }
        
        internal static string NamePropAngle {
            get {
                return ResourceManager.GetString("NamePropAngle", resourceCulture);
            }
        }
        
        internal static string NamePropColor {
            get {
                return ResourceManager.GetString("NamePropColor", resourceCulture);
            }
        }
        
        internal static string NamePropEndPointAnchorComponent {
            get {
                return ResourceManager.GetString("NamePropEndPointAnchorComponent", resourceCulture);
            }
        }
        
        internal static string NamePropEndPointAnchorPoint {
            get {
                return ResourceManager.GetString("NamePropEndPointAnchorPoint", resourceCulture);
            }
        }
        
        internal static string NamePropEndPointXOffset {
            get {
                return ResourceManager.GetString("NamePropEndPointXOffset", resourceCulture);
            }
        }
        
        internal static string NamePropEndPointYOffset {
            get {
                return ResourceManager.GetString("NamePropEndPointYOffset", resourceCulture);
            }
        }
        
        internal static string NameProperties {
            get {
                return ResourceManager.GetString("NameProperties", resourceCulture);
            }
        }
        
        internal static string NamePropLinetype {
            get {
                return ResourceManager.GetString("NamePropLinetype", resourceCulture);
            }
        }
        
        internal static string NamePropLineweight {
            get {
                return ResourceManager.GetString("NamePropLineweight", resourceCulture);
            }
        }
        
        internal static string NamePropStartPointAnchorComponent {
            get {
                return ResourceManager.GetString("NamePropStartPointAnchorComponent", resourceCulture);
            }
        }
        
        internal static string NamePropStartPointAnchorPoint {
            get {
                return ResourceManager.GetString("NamePropStartPointAnchorPoint", resourceCulture);
            }
        }
        
        internal static string NamePropStartPointXOffset {
            get {
                return ResourceManager.GetString("NamePropStartPointXOffset", resourceCulture);
            }
        }
        
        internal static string NamePropStartPointYOffset {
            get {
                return ResourceManager.GetString("NamePropStartPointYOffset", resourceCulture);
            }
        }
        
        internal static string NamePropUseEndPointAnchor {
            get {
                return ResourceManager.GetString("NamePropUseEndPointAnchor", resourceCulture);
            }
        }
        
        internal static string NamePropVisibility {
            get {
                return ResourceManager.GetString("NamePropVisibility", resourceCulture);
            }
        }
        
        internal static string NameRadius {
            get {
                return ResourceManager.GetString("NameRadius", resourceCulture);
            }
        }
        
        internal static string NameRangeOfStation {
            get {
                return ResourceManager.GetString("NameRangeOfStation", resourceCulture);
            }
        }
        
        internal static string NameReferenceTextFL1Ele {
            get {
                return ResourceManager.GetString("NameReferenceTextFL1Ele", resourceCulture);
            }
        }
        
        internal static string NameReferenceTextFL2Ele {
            get {
                return ResourceManager.GetString("NameReferenceTextFL2Ele", resourceCulture);
            }
        }
        
        internal static string NameReferenceTextMPEle {
            get {
                return ResourceManager.GetString("NameReferenceTextMPEle", resourceCulture);
            }
        }
        
        internal static string NameReferenceTextSlope {
            get {
                return ResourceManager.GetString("NameReferenceTextSlope", resourceCulture);
            }
        }
        
        internal static string NameReferenceTextStation {
            get {
                return ResourceManager.GetString("NameReferenceTextStation", resourceCulture);
            }
        }
        
        internal static string NameRelativeElevation {
            get {
                return ResourceManager.GetString("NameRelativeElevation", resourceCulture);
            }
        }
        
        internal static string NameRemarks {
            get {
                return ResourceManager.GetString("NameRemarks", resourceCulture);
            }
        }
        
        internal static string NameRevised {
            get {
                return ResourceManager.GetString("NameRevised", resourceCulture);
            }
        }
        
        internal static string NameRight {
            get {
                return ResourceManager.GetString("NameRight", resourceCulture);
            }
        }
        
        internal static string NameRightBoundary {
            get {
                return ResourceManager.GetString("NameRightBoundary", resourceCulture);
            }
        }
        
        internal static string NameRightSwathWidth {
            get {
                return ResourceManager.GetString("NameRightSwathWidth", resourceCulture);
            }
        }
        
        internal static string NameSampleLineGroup {
            get {
                return ResourceManager.GetString("NameSampleLineGroup", resourceCulture);
            }
        }
        
        internal static string NameSamplingIncrements {
            get {
                return ResourceManager.GetString("NameSamplingIncrements", resourceCulture);
            }
        }
        
        internal static string NameSecond {
            get {
                return ResourceManager.GetString("NameSecond", resourceCulture);
            }
        }
        
        internal static string NameShorChain {
            get {
                return ResourceManager.GetString("NameShorChain", resourceCulture);
            }
        }
        
        internal static string NameShortestLengthOfLongSlope {
            get {
                return ResourceManager.GetString("NameShortestLengthOfLongSlope", resourceCulture);
            }
        }
        
        internal static string NameSlope {
            get {
                return ResourceManager.GetString("NameSlope", resourceCulture);
            }
        }
        
        internal static string NameSlopeChangePoint {
            get {
                return ResourceManager.GetString("NameSlopeChangePoint", resourceCulture);
            }
        }
        
        internal static string NameSlopeLength {
            get {
                return ResourceManager.GetString("NameSlopeLength", resourceCulture);
            }
        }
        
        internal static string NameSmallestRadiusOfAlignmentCurves {
            get {
                return ResourceManager.GetString("NameSmallestRadiusOfAlignmentCurves", resourceCulture);
            }
        }
        
        internal static string NameSmallestRadiusOfProfileCurves {
            get {
                return ResourceManager.GetString("NameSmallestRadiusOfProfileCurves", resourceCulture);
            }
        }
        
        internal static string NameSpiral {
            get {
                return ResourceManager.GetString("NameSpiral", resourceCulture);
            }
        }
        
        internal static string NameStartStation {
            get {
                return ResourceManager.GetString("NameStartStation", resourceCulture);
            }
        }
        
        internal static string NameStation {
            get {
                return ResourceManager.GetString("NameStation", resourceCulture);
            }
        }
        
        internal static string NameStationCoordinatesTable {
            get {
                return ResourceManager.GetString("NameStationCoordinatesTable", resourceCulture);
            }
        }
        
        internal static string NameStationEquationReport {
            get {
                return ResourceManager.GetString("NameStationEquationReport", resourceCulture);
            }
        }
        
        internal static string NameStationRange {
            get {
                return ResourceManager.GetString("NameStationRange", resourceCulture);
            }
        }
        
        internal static string NameSurface {
            get {
                return ResourceManager.GetString("NameSurface", resourceCulture);
            }
        }
        
        internal static string NameSwathWidth {
            get {
                return ResourceManager.GetString("NameSwathWidth", resourceCulture);
            }
        }
        
        internal static string NameTangent {
            get {
                return ResourceManager.GetString("NameTangent", resourceCulture);
            }
        }
        
        internal static string NameToAlignmentEnd {
            get {
                return ResourceManager.GetString("NameToAlignmentEnd", resourceCulture);
            }
        }
        
        internal static string NameTopPavementWidth {
            get {
                return ResourceManager.GetString("NameTopPavementWidth", resourceCulture);
            }
        }
        
        internal static string NameTotalLengthOfAlignmentCurves {
            get {
                return ResourceManager.GetString("NameTotalLengthOfAlignmentCurves", resourceCulture);
            }
        }
        
        internal static string NameTotalLengthOfTheAlignment {
            get {
                return ResourceManager.GetString("NameTotalLengthOfTheAlignment", resourceCulture);
            }
        }
        
        internal static string NameTotalRange {
            get {
                return ResourceManager.GetString("NameTotalRange", resourceCulture);
            }
        }
        
        internal static string NameTrue {
            get {
                return ResourceManager.GetString("NameTrue", resourceCulture);
            }
        }
        
        internal static string NameUnderCorridorLayer {
            get {
                return ResourceManager.GetString("NameUnderCorridorLayer", resourceCulture);
            }
        }
        
        internal static string NameUnit {
            get {
                return ResourceManager.GetString("NameUnit", resourceCulture);
            }
        }
        
        internal static string NameUnitMeter {
            get {
                return ResourceManager.GetString("NameUnitMeter", resourceCulture);
            }
        }
        
        internal static string NameUnitNumber {
            get {
                return ResourceManager.GetString("NameUnitNumber", resourceCulture);
            }
        }
        
        internal static string NameVerticalCurve {
            get {
                return ResourceManager.GetString("NameVerticalCurve", resourceCulture);
            }
        }
        
        internal static string NameVerticalCurveReport {
            get {
                return ResourceManager.GetString("NameVerticalCurveReport", resourceCulture);
            }
        }
        
        internal static string NameViewframe {
            get {
                return ResourceManager.GetString("NameViewframe", resourceCulture);
            }
        }
        
        internal static string NameYear {
            get {
                return ResourceManager.GetString("NameYear", resourceCulture);
            }
        }
        
        internal static string PromptAcceptResult {
            get {
                return ResourceManager.GetString("PromptAcceptResult", resourceCulture);
            }
        }
        
        internal static string PromptAssignContourSucceed {
            get {
                return ResourceManager.GetString("PromptAssignContourSucceed", resourceCulture);
            }
        }
        
        internal static string PromptCorridorRejMsg {
            get {
                return ResourceManager.GetString("PromptCorridorRejMsg", resourceCulture);
            }
        }
        
        internal static string PromptDelabel {
            get {
                return ResourceManager.GetString("PromptDelabel", resourceCulture);
            }
        }
        
        internal static string PromptDelComponent {
            get {
                return ResourceManager.GetString("PromptDelComponent", resourceCulture);
            }
        }
        
        internal static string PromptDismsg {
            get {
                return ResourceManager.GetString("PromptDismsg", resourceCulture);
            }
        }
        
        internal static string PromptFor {
            get {
                return ResourceManager.GetString("PromptFor", resourceCulture);
            }
        }
        
        internal static string PromptNo {
            get {
                return ResourceManager.GetString("PromptNo", resourceCulture);
            }
        }
        
        internal static string PromptNoStationEquationInAlignment {
            get {
                return ResourceManager.GetString("PromptNoStationEquationInAlignment", resourceCulture);
            }
        }
        
        internal static string PromptPickCorridor {
            get {
                return ResourceManager.GetString("PromptPickCorridor", resourceCulture);
            }
        }
        
        internal static string PromptPickEndStationLine {
            get {
                return ResourceManager.GetString("PromptPickEndStationLine", resourceCulture);
            }
        }
        
        internal static string PromptPickStartStationLine {
            get {
                return ResourceManager.GetString("PromptPickStartStationLine", resourceCulture);
            }
        }
        
        internal static string PromptPickViewframe {
            get {
                return ResourceManager.GetString("PromptPickViewframe", resourceCulture);
            }
        }
        
        internal static string PromptPleaseInstallAcrobatReader {
            get {
                return ResourceManager.GetString("PromptPleaseInstallAcrobatReader", resourceCulture);
            }
        }
        
        internal static string PromptProgressCreatingCoGo {
            get {
                return ResourceManager.GetString("PromptProgressCreatingCoGo", resourceCulture);
            }
        }
        
        internal static string PromptProgressFindPoints {
            get {
                return ResourceManager.GetString("PromptProgressFindPoints", resourceCulture);
            }
        }
        
        internal static string PromptProgressFindTexts {
            get {
                return ResourceManager.GetString("PromptProgressFindTexts", resourceCulture);
            }
        }
        
        internal static string PromptProgressMatching {
            get {
                return ResourceManager.GetString("PromptProgressMatching", resourceCulture);
            }
        }
        
        internal static string PromptPtGroupName {
            get {
                return ResourceManager.GetString("PromptPtGroupName", resourceCulture);
            }
        }
        
        internal static string PromptPtLocation {
            get {
                return ResourceManager.GetString("PromptPtLocation", resourceCulture);
            }
        }
        
        internal static string PromptPtRejMsg {
            get {
                return ResourceManager.GetString("PromptPtRejMsg", resourceCulture);
            }
        }
        
        internal static string PromptRejSelectSampleLine {
            get {
                return ResourceManager.GetString("PromptRejSelectSampleLine", resourceCulture);
            }
        }
        
        internal static string PromptSelAlignment {
            get {
                return ResourceManager.GetString("PromptSelAlignment", resourceCulture);
            }
        }
        
        internal static string PromptSelectSampleLine {
            get {
                return ResourceManager.GetString("PromptSelectSampleLine", resourceCulture);
            }
        }
        
        internal static string PromptSelLinePolylineArc {
            get {
                return ResourceManager.GetString("PromptSelLinePolylineArc", resourceCulture);
            }
        }
        
        internal static string PromptSelProfile {
            get {
                return ResourceManager.GetString("PromptSelProfile", resourceCulture);
            }
        }
        
        internal static string PromptSelSurface {
            get {
                return ResourceManager.GetString("PromptSelSurface", resourceCulture);
            }
        }
        
        internal static string PromptWrongViewframe {
            get {
                return ResourceManager.GetString("PromptWrongViewframe", resourceCulture);
            }
        }
        
        internal static string PromptYes {
            get {
                return ResourceManager.GetString("PromptYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Report_PointList_table1 {
            get {
                object obj = ResourceManager.GetObject("Report_PointList_table1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Report_PointList_table2 {
            get {
                object obj = ResourceManager.GetObject("Report_PointList_table2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string str_AlignmentTable_InsertPoint {
            get {
                return ResourceManager.GetString("str_AlignmentTable_InsertPoint", resourceCulture);
            }
        }
        
        internal static string str_AlignmentTable_LayerName {
            get {
                return ResourceManager.GetString("str_AlignmentTable_LayerName", resourceCulture);
            }
        }
        
        internal static string str_AlignmentTable_Left {
            get {
                return ResourceManager.GetString("str_AlignmentTable_Left", resourceCulture);
            }
        }
        
        internal static string str_AlignmentTable_Right {
            get {
                return ResourceManager.GetString("str_AlignmentTable_Right", resourceCulture);
            }
        }
        
        internal static string str_App_MessageTitle {
            get {
                return ResourceManager.GetString("str_App_MessageTitle", resourceCulture);
            }
        }
        
        internal static string str_AssignElevation_InputIncrementElevation {
            get {
                return ResourceManager.GetString("str_AssignElevation_InputIncrementElevation", resourceCulture);
            }
        }
        
        internal static string str_AssignElevation_InputStartElevation {
            get {
                return ResourceManager.GetString("str_AssignElevation_InputStartElevation", resourceCulture);
            }
        }
        
        internal static string str_Common_Description {
            get {
                return ResourceManager.GetString("str_Common_Description", resourceCulture);
            }
        }
        
        internal static string str_Common_Elevation {
            get {
                return ResourceManager.GetString("str_Common_Elevation", resourceCulture);
            }
        }
        
        internal static string str_Common_EndPoint {
            get {
                return ResourceManager.GetString("str_Common_EndPoint", resourceCulture);
            }
        }
        
        internal static string str_Common_Increment {
            get {
                return ResourceManager.GetString("str_Common_Increment", resourceCulture);
            }
        }
        
        internal static string str_Common_Position {
            get {
                return ResourceManager.GetString("str_Common_Position", resourceCulture);
            }
        }
        
        internal static string str_Common_StartPoint {
            get {
                return ResourceManager.GetString("str_Common_StartPoint", resourceCulture);
            }
        }
        
        internal static string str_Common_Value {
            get {
                return ResourceManager.GetString("str_Common_Value", resourceCulture);
            }
        }
        
        internal static string str_ConvertCOGOPoints_InputEndPoint {
            get {
                return ResourceManager.GetString("str_ConvertCOGOPoints_InputEndPoint", resourceCulture);
            }
        }
        
        internal static string str_ConvertCOGOPoints_InputPointDescription {
            get {
                return ResourceManager.GetString("str_ConvertCOGOPoints_InputPointDescription", resourceCulture);
            }
        }
        
        internal static string str_ConvertCOGOPoints_InputPointPosition {
            get {
                return ResourceManager.GetString("str_ConvertCOGOPoints_InputPointPosition", resourceCulture);
            }
        }
        
        internal static string str_ConvertCOGOPoints_InputStartPoint {
            get {
                return ResourceManager.GetString("str_ConvertCOGOPoints_InputStartPoint", resourceCulture);
            }
        }
        
        internal static string str_ConvertCOGOPoints_SelectDataText {
            get {
                return ResourceManager.GetString("str_ConvertCOGOPoints_SelectDataText", resourceCulture);
            }
        }
        
        internal static string str_CorridorLabel_ImportFileError {
            get {
                return ResourceManager.GetString("str_CorridorLabel_ImportFileError", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_Fishbone {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_Fishbone", resourceCulture);
            }
        }
        
        internal static string str_CreateDividingLines_GetCurbReturnFail {
            get {
                return ResourceManager.GetString("str_CreateDividingLines_GetCurbReturnFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_Grid {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_Grid", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_InvalidEntranceNumber {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_InvalidEntranceNumber", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_Pick_CurbReturn {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_Pick_CurbReturn", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_PromptBasePoint {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_PromptBasePoint", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_PromptEntrance {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_PromptEntrance", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_PromptInvalidAlignment {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_PromptInvalidAlignment", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_PromptPointOnAlignment {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_PromptPointOnAlignment", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_PromptXAxisAlignment {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_PromptXAxisAlignment", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_PromptYAxisAlignment {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_PromptYAxisAlignment", resourceCulture);
            }
        }
        
        internal static string Str_CreateDividingLines_WrongEntityType {
            get {
                return ResourceManager.GetString("Str_CreateDividingLines_WrongEntityType", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_AddLabelFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_AddLabelFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_CopyOf {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_CopyOf", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_DeleteLabelStyleConfirm {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_DeleteLabelStyleConfirm", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_DeleteLabelStyleFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_DeleteLabelStyleFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_ExportLabelStyle {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_ExportLabelStyle", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_ExportLabelStyleFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_ExportLabelStyleFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_GeneratingLabels {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_GeneratingLabels", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_ImportLabelStyle {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_ImportLabelStyle", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_ImportLabelStyleFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_ImportLabelStyleFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_ImportLabelStyleFileFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_ImportLabelStyleFileFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_LabelType_Line {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_LabelType_Line", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_LabelType_Point {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_LabelType_Point", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_ReadLabelStyleFromDWGFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_ReadLabelStyleFromDWGFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_WriteLabelStyleToDWGFail {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_WriteLabelStyleToDWGFail", resourceCulture);
            }
        }
        
        internal static string Str_CreateIntersectionLabels_WriteLabelStyleToDWGLock {
            get {
                return ResourceManager.GetString("Str_CreateIntersectionLabels_WriteLabelStyleToDWGLock", resourceCulture);
            }
        }
        
        internal static string str_CreateLandsUserLabelUI_SampleLine {
            get {
                return ResourceManager.GetString("str_CreateLandsUserLabelUI_SampleLine", resourceCulture);
            }
        }
        
        internal static string str_CreateLandsUserLabelUI_StationOffset {
            get {
                return ResourceManager.GetString("str_CreateLandsUserLabelUI_StationOffset", resourceCulture);
            }
        }
        
        internal static string str_CreateZeroLine_AddSurface {
            get {
                return ResourceManager.GetString("str_CreateZeroLine_AddSurface", resourceCulture);
            }
        }
        
        internal static string str_CreateZeroLine_CreateVolumeSurfaceFail {
            get {
                return ResourceManager.GetString("str_CreateZeroLine_CreateVolumeSurfaceFail", resourceCulture);
            }
        }
        
        internal static string str_CreateZeroLine_NoSurface {
            get {
                return ResourceManager.GetString("str_CreateZeroLine_NoSurface", resourceCulture);
            }
        }
        
        internal static string str_CreateZeroLine_SameSurface {
            get {
                return ResourceManager.GetString("str_CreateZeroLine_SameSurface", resourceCulture);
            }
        }
        
        internal static string str_DelimiterDegree {
            get {
                return ResourceManager.GetString("str_DelimiterDegree", resourceCulture);
            }
        }
        
        internal static string str_DelimiterMinutes {
            get {
                return ResourceManager.GetString("str_DelimiterMinutes", resourceCulture);
            }
        }
        
        internal static string str_DelimiterSeconds {
            get {
                return ResourceManager.GetString("str_DelimiterSeconds", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_Cut {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_Cut", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_Fill {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_Fill", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_GenerateVolSurfaceError {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_GenerateVolSurfaceError", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PointCutFillHeight {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PointCutFillHeight", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PointExistElevation {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PointExistElevation", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PointFinishElevation {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PointFinishElevation", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PointSymbol {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PointSymbol", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PointSymbolTable {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PointSymbolTable", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_Standard {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_Standard", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_Surface {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_Surface", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_BoundaryReject {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_BoundaryReject", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_NoSurfaces {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_NoSurfaces", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PromptBasePoint {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PromptBasePoint", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkConstructionPlanUI_PromptBoundary {
            get {
                return ResourceManager.GetString("str_EarthWorkConstructionPlanUI_PromptBoundary", resourceCulture);
            }
        }
        
        internal static string str_EarthWorkSettingUI_Title {
            get {
                return ResourceManager.GetString("str_EarthWorkSettingUI_Title", resourceCulture);
            }
        }
        
        internal static string str_ExportPavementTable_StationValid {
            get {
                return ResourceManager.GetString("str_ExportPavementTable_StationValid", resourceCulture);
            }
        }
        
        internal static string str_GenerateTheSampleLineUI_ThirtyDMS {
            get {
                return ResourceManager.GetString("str_GenerateTheSampleLineUI_ThirtyDMS", resourceCulture);
            }
        }
        
        internal static string Str_GridType_PromptXDirection {
            get {
                return ResourceManager.GetString("Str_GridType_PromptXDirection", resourceCulture);
            }
        }
        
        internal static string Str_GridType_PromptYDirection {
            get {
                return ResourceManager.GetString("Str_GridType_PromptYDirection", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_AlignmentName {
            get {
                return ResourceManager.GetString("str_ImportSectionData_AlignmentName", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_DataErrorDistanceElevationDiffer {
            get {
                return ResourceManager.GetString("str_ImportSectionData_DataErrorDistanceElevationDiffer", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_DataFileEmpty {
            get {
                return ResourceManager.GetString("str_ImportSectionData_DataFileEmpty", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_DataFileErorrNotNumericChar {
            get {
                return ResourceManager.GetString("str_ImportSectionData_DataFileErorrNotNumericChar", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_DeleteDuplicateSurfaceName {
            get {
                return ResourceManager.GetString("str_ImportSectionData_DeleteDuplicateSurfaceName", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ElevationDataFile {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ElevationDataFile", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ElevationDataFileMiss {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ElevationDataFileMiss", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ElevationFileError {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ElevationFileError", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ElevationFileMiss {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ElevationFileMiss", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ImportDate {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ImportDate", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ImportSummary {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ImportSummary", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_ImportSurfaceSucceed {
            get {
                return ResourceManager.GetString("str_ImportSectionData_ImportSurfaceSucceed", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_NoAlignment {
            get {
                return ResourceManager.GetString("str_ImportSectionData_NoAlignment", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_NoSurfaceName {
            get {
                return ResourceManager.GetString("str_ImportSectionData_NoSurfaceName", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_NotNumericChar {
            get {
                return ResourceManager.GetString("str_ImportSectionData_NotNumericChar", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SectionDataFile {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SectionDataFile", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SectionDataFileMiss {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SectionDataFileMiss", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SectionFileErrorNo1 {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SectionFileErrorNo1", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SectionFileErrorNo2 {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SectionFileErrorNo2", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SelectAlignment {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SelectAlignment", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SelectElevationData {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SelectElevationData", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SelectSectionData {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SelectSectionData", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SelectTxtFile {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SelectTxtFile", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_Standard {
            get {
                return ResourceManager.GetString("str_ImportSectionData_Standard", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_Surface {
            get {
                return ResourceManager.GetString("str_ImportSectionData_Surface", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SurfaceDataErrorMessage {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SurfaceDataErrorMessage", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SurfaceDataErrorMessage2 {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SurfaceDataErrorMessage2", resourceCulture);
            }
        }
        
        internal static string str_ImportSectionData_SurfaceNameExist {
            get {
                return ResourceManager.GetString("str_ImportSectionData_SurfaceNameExist", resourceCulture);
            }
        }
        
        internal static string str_InvalidEndStation {
            get {
                return ResourceManager.GetString("str_InvalidEndStation", resourceCulture);
            }
        }
        
        internal static string str_InvalidStartStation {
            get {
                return ResourceManager.GetString("str_InvalidStartStation", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptDividingNumber {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptDividingNumber", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptDividingNumberFail {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptDividingNumberFail", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptIntersectedLine {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptIntersectedLine", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptLabelLines {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptLabelLines", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptLocateLine {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptLocateLine", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOption {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOption", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionAdd {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionAdd", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionDividingPoint {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionDividingPoint", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionEndPoint {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionEndPoint", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionIntersectionPoint {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionIntersectionPoint", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionQuit {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionQuit", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionRemove {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionRemove", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptOptionRemoveAll {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptOptionRemoveAll", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptRemoveAllLabelConfirm {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptRemoveAllLabelConfirm", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptRemoveLineLabels {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptRemoveLineLabels", resourceCulture);
            }
        }
        
        internal static string Str_LabelsItem_PromptRemovePointLabels {
            get {
                return ResourceManager.GetString("Str_LabelsItem_PromptRemovePointLabels", resourceCulture);
            }
        }
        
        internal static string Str_LabelStyle_LabelDuplicateName {
            get {
                return ResourceManager.GetString("Str_LabelStyle_LabelDuplicateName", resourceCulture);
            }
        }
        
        internal static string Str_LabelStyle_LabelText {
            get {
                return ResourceManager.GetString("Str_LabelStyle_LabelText", resourceCulture);
            }
        }
        
        internal static string Str_LabelStyle_Standard {
            get {
                return ResourceManager.GetString("Str_LabelStyle_Standard", resourceCulture);
            }
        }
        
        internal static string Str_LabelStyleComponentBlock_InvalidBlockName {
            get {
                return ResourceManager.GetString("Str_LabelStyleComponentBlock_InvalidBlockName", resourceCulture);
            }
        }
        
        internal static string Str_LabelStyleComponentBlock_Message {
            get {
                return ResourceManager.GetString("Str_LabelStyleComponentBlock_Message", resourceCulture);
            }
        }
        
        internal static string Str_LabelStyleProGridHelper_InvalidComponent {
            get {
                return ResourceManager.GetString("Str_LabelStyleProGridHelper_InvalidComponent", resourceCulture);
            }
        }
        
        internal static string str_Menu_BelriRio {
            get {
                return ResourceManager.GetString("str_Menu_BelriRio", resourceCulture);
            }
        }
        
        internal static string Str_NewLabelStyle {
            get {
                return ResourceManager.GetString("Str_NewLabelStyle", resourceCulture);
            }
        }
        
        internal static string Str_NewLabelStyle_NameEmpty {
            get {
                return ResourceManager.GetString("Str_NewLabelStyle_NameEmpty", resourceCulture);
            }
        }
        
        internal static string Str_NewLabelStyle_NameExist {
            get {
                return ResourceManager.GetString("Str_NewLabelStyle_NameExist", resourceCulture);
            }
        }
        
        internal static string str_PENZ_SpaceDelimilted {
            get {
                return ResourceManager.GetString("str_PENZ_SpaceDelimilted", resourceCulture);
            }
        }
        
        internal static string str_PointList_GroupNoPoint {
            get {
                return ResourceManager.GetString("str_PointList_GroupNoPoint", resourceCulture);
            }
        }
        
        internal static string str_PointList_PointGroupName {
            get {
                return ResourceManager.GetString("str_PointList_PointGroupName", resourceCulture);
            }
        }
        
        internal static string str_PointList_SelectPointGroup {
            get {
                return ResourceManager.GetString("str_PointList_SelectPointGroup", resourceCulture);
            }
        }
        
        internal static string str_ProfileTable_InsertPoint {
            get {
                return ResourceManager.GetString("str_ProfileTable_InsertPoint", resourceCulture);
            }
        }
        
        internal static string str_PromptAlignmentReject {
            get {
                return ResourceManager.GetString("str_PromptAlignmentReject", resourceCulture);
            }
        }
        
        internal static string str_PromptCorridorReject {
            get {
                return ResourceManager.GetString("str_PromptCorridorReject", resourceCulture);
            }
        }
        
        internal static string str_PromptProfileReject {
            get {
                return ResourceManager.GetString("str_PromptProfileReject", resourceCulture);
            }
        }
        
        internal static string Str_PromptStation {
            get {
                return ResourceManager.GetString("Str_PromptStation", resourceCulture);
            }
        }
        
        internal static string Str_PromptStation_OutOfRange {
            get {
                return ResourceManager.GetString("Str_PromptStation_OutOfRange", resourceCulture);
            }
        }
        
        internal static string str_PromptStation_Point {
            get {
                return ResourceManager.GetString("str_PromptStation_Point", resourceCulture);
            }
        }
        
        internal static string str_PromptStation_Station {
            get {
                return ResourceManager.GetString("str_PromptStation_Station", resourceCulture);
            }
        }
        
        internal static string str_PromptSurfaceReject {
            get {
                return ResourceManager.GetString("str_PromptSurfaceReject", resourceCulture);
            }
        }
        
        internal static string str_Report_PointList_DMS {
            get {
                return ResourceManager.GetString("str_Report_PointList_DMS", resourceCulture);
            }
        }
        
        internal static string str_Report_SaveAs {
            get {
                return ResourceManager.GetString("str_Report_SaveAs", resourceCulture);
            }
        }
        
        internal static string str_ReportSetting_Client {
            get {
                return ResourceManager.GetString("str_ReportSetting_Client", resourceCulture);
            }
        }
        
        internal static string str_ReportSetting_Preparer {
            get {
                return ResourceManager.GetString("str_ReportSetting_Preparer", resourceCulture);
            }
        }
        
        internal static string str_StationEquationTable_InsertPoint {
            get {
                return ResourceManager.GetString("str_StationEquationTable_InsertPoint", resourceCulture);
            }
        }
        
        internal static string Str_StyleDropDownButton_Copy {
            get {
                return ResourceManager.GetString("Str_StyleDropDownButton_Copy", resourceCulture);
            }
        }
        
        internal static string Str_StyleDropDownButton_CreateNew {
            get {
                return ResourceManager.GetString("Str_StyleDropDownButton_CreateNew", resourceCulture);
            }
        }
        
        internal static string Str_StyleDropDownButton_Delete {
            get {
                return ResourceManager.GetString("Str_StyleDropDownButton_Delete", resourceCulture);
            }
        }
        
        internal static string Str_StyleDropDownButton_Edit {
            get {
                return ResourceManager.GetString("Str_StyleDropDownButton_Edit", resourceCulture);
            }
        }
        
        internal static string Str_StyleDropDownButton_Pick {
            get {
                return ResourceManager.GetString("Str_StyleDropDownButton_Pick", resourceCulture);
            }
        }
        
        internal static string str_SuperEleTable_AlignmentTable {
            get {
                return ResourceManager.GetString("str_SuperEleTable_AlignmentTable", resourceCulture);
            }
        }
        
        internal static string str_SuperEleTable_InsertPoint {
            get {
                return ResourceManager.GetString("str_SuperEleTable_InsertPoint", resourceCulture);
            }
        }
        
        internal static string str_SuperEleTable_NoData {
            get {
                return ResourceManager.GetString("str_SuperEleTable_NoData", resourceCulture);
            }
        }
        
        internal static string str_Utilities_Degree {
            get {
                return ResourceManager.GetString("str_Utilities_Degree", resourceCulture);
            }
        }
        
        internal static string str_Utilities_DegreeReplace {
            get {
                return ResourceManager.GetString("str_Utilities_DegreeReplace", resourceCulture);
            }
        }
        
        internal static string str_Utilities_DegreeSymbol {
            get {
                return ResourceManager.GetString("str_Utilities_DegreeSymbol", resourceCulture);
            }
        }
        
        internal static string str_Utilities_DMS {
            get {
                return ResourceManager.GetString("str_Utilities_DMS", resourceCulture);
            }
        }
        
        internal static string str_Utilities_DMSReplace {
            get {
                return ResourceManager.GetString("str_Utilities_DMSReplace", resourceCulture);
            }
        }
        
        internal static string str_Utilities_HelpFileName {
            get {
                return ResourceManager.GetString("str_Utilities_HelpFileName", resourceCulture);
            }
        }
        
        internal static string str_Utilities_ReadConfigError {
            get {
                return ResourceManager.GetString("str_Utilities_ReadConfigError", resourceCulture);
            }
        }
        
        internal static string str_Utilities_SelectHtmlFile {
            get {
                return ResourceManager.GetString("str_Utilities_SelectHtmlFile", resourceCulture);
            }
        }
        
        internal static string str_WideningTable_InputLength {
            get {
                return ResourceManager.GetString("str_WideningTable_InputLength", resourceCulture);
            }
        }
        
        internal static string str_WideningTable_InsertPoint {
            get {
                return ResourceManager.GetString("str_WideningTable_InsertPoint", resourceCulture);
            }
        }
        
        internal static string str_WideningTable_PromptTypeMessage {
            get {
                return ResourceManager.GetString("str_WideningTable_PromptTypeMessage", resourceCulture);
            }
        }
        
        internal static string str_WideningTalbe_SetDefault {
            get {
                return ResourceManager.GetString("str_WideningTalbe_SetDefault", resourceCulture);
            }
        }
        
        internal static string strCreateMultiplePlanUITitle {
            get {
                return ResourceManager.GetString("strCreateMultiplePlanUITitle", resourceCulture);
            }
        }
        
        internal static string strCreateSinglePlanUITitle {
            get {
                return ResourceManager.GetString("strCreateSinglePlanUITitle", resourceCulture);
            }
        }
        
        internal static string WarningLabelDuplicateName {
            get {
                return ResourceManager.GetString("WarningLabelDuplicateName", resourceCulture);
            }
        }
    }
}
