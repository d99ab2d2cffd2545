/*
 * Holds the settings of a sample line group: name, layer, description and three style objects.
 * Each is exposed through a get/set property that stores and returns the value as given, with no
 * validation.
 */
using System;
using Autodesk.AECC.Interop.Land;

namespace BelriRio
{
    public class SampleLineGroupProperties
    {
        String Name;
        String Layer;
        String Description;
        AeccGroupPlotStyle GroupPlotStyle;
        AeccSampleLineStyle SampleLineStyle;
        AeccLabelStyle SampleLineLabelStyle;

        /// <summary>
        /// Description is not assigned here, but as a reference field it already defaults to null,
        /// so all six values start as null.
        /// </summary>
        public SampleLineGroupProperties()
        {
            Name = null;
            Layer = null;
            GroupPlotStyle = null;
            SampleLineStyle = null;
            SampleLineLabelStyle = null;
        }

        /// <summary>
        /// The property names carry a SampleLineGroup_ prefix, while the backing fields use the
        /// plain names.
        /// </summary>
        public String SampleLineGroup_Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        public String SampleLineGroup_Layer
        {
            get
            {
                return Layer;
            }
            set
            {
                Layer = value;
            }
        }

        public String SampleLineGroup_Description
        {
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        public AeccGroupPlotStyle SampleLineGroup_GroupPlotStyle
        {
            get
            {
                return GroupPlotStyle;
            }
            set
            {
                GroupPlotStyle = value;
            }
        }
        public AeccSampleLineStyle SampleLineGroup_SampleLineStyle
        {
            get
            {
                return SampleLineStyle;
            }
            set
            {
                SampleLineStyle = value;
            }
        }

        public AeccLabelStyle SampleLineGroup_SampleLineLabelStyle
        {
            get
            {
                return SampleLineLabelStyle;
            }
            set
            {
                SampleLineLabelStyle = value;
            }
        }

    }

}
