using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using System.Xml;
using BelriRio.UiClasses;
using CivilApplication = Autodesk.Civil.ApplicationServices.CivilApplication;

namespace BelriRio.Lib
{
    /// <summary>
    /// Represents a label component that draws text referring to the reference text specified by client.
    /// </summary>
    public class LabelStyleComponentReferenceText : LabelStyleComponentStaticText
    {
        public LabelStyleComponentReferenceText()
        {
        }

        public LabelStyleComponentReferenceText(string compName, LabelStyle parentLabelStyle)
            : base(compName, parentLabelStyle)
        {
            // The first entry of the global contents list is used as the default; when the list is
            // empty, the base default is kept.
            if (LP_GlobalVars._listOfContents.Length > 0)
            {
                Contents = LP_GlobalVars._listOfContents[0];
            }
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="old"> Source component to copy from</param>
        public LabelStyleComponentReferenceText(LabelStyleComponentReferenceText old)
            : base(old)
        {
        }

        #region Properties

        public override LabelingCommon.ComponentType TheType
        {
            get { return LabelingCommon.ComponentType.ReferenceText; }
        }
        /*
         * This property overrides that in its base class
         * because this class is to draw text based on reference text
         * and we have to make sure that Contents' new value is legimate.
         */
        public override string Contents
        {
            get
            {
                return base.Contents;
            }

            set
            {
                // Only content names that the parent label style lists are accepted; any other
                // value throws NotSupportedException and leaves Contents unchanged.
                if (ParentLabelStyle.GetContents().Contains(value))
                {
                    base.Contents = value;
                }
                else
                {
                    throw (new NotSupportedException("This reference text component" +
                        " does not support \"" + value + "\""));
                }
            }
        }
        #endregion
        public override LabelStyleComponent Copy()
        {
            return new LabelStyleComponentReferenceText(this);
        }

        protected override string GetContents(Label label)
        {
            // Contents holds a reference name, and the shown text is what the label returns for
            // that name.
            return label.GetContent(Contents);
        }

        protected override void TypeXmlOut(XmlDocument xmlDoc, XmlElement node)
        {
            // Only the type is written here, so the "reftext" marker tells this component apart
            // from static text when read back.
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, "type", "reftext");
        }
    }
}
