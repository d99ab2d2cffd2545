/*
 * A label style is a named, layered list of components (static text, reference text, block) that
 * together draw each Label, and it round-trips through both xdata and XML. XDataFieldsOut writes
 * the style's own fields, then for each component its type name followed by that component's
 * fields; XDataFieldsIn reads them back in the same order and rebuilds each component by
 * reflection from that name. XmlIn builds components from short type keys and creates the style's
 * layer in the active document if it is missing. Each component anchors either to an entity anchor
 * named by the concrete style or to another component by name, and anchor positions are found by
 * following that chain. Components read their layer, orientation reference and default anchors
 * from the parent style, so ParentLabelStyle must be set before they are used.
 */
using System.Collections;
using System;
using System.Collections.Specialized;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using rt = Autodesk.AutoCAD.Runtime;
using acad = Autodesk.AutoCAD.Interop;

using System.Xml;
using Autodesk.AECC.Interop.Roadway;

namespace BelriRio.Lib
{
    public abstract class LabelStyle
    {
        /// <summary>
        /// The name defaults to the runtime type's full name until XmlIn or XDataFieldsIn replaces
        /// it.
        /// </summary>
        public LabelStyle() { Name = this.GetType().ToString(); }

        public string Name { get; set; }
        public string LayerName { get; set; }

        /// <summary>
        /// Serialized with the style; nothing in this class changes it.
        /// </summary>
        public int ReferenceCount { get; set; }

        public string OrientationReference { get; set; }

        /// <summary>
        /// Holds LabelStyleComponent objects; list order is both the drawing order and the
        /// serialization order.
        /// </summary>
        private ArrayList componentList = new ArrayList();
        public ArrayList ComponentsList { get { return componentList; } }

        public override string ToString()
        {
            return Name;
        }

        #region Serialization
        public virtual void XDataFieldsOut(ref ArrayList extDataList)
        {
            extDataList.Add(new TypedValue((int)(DxfCode.Text), Name));
            extDataList.Add(new TypedValue((int)(DxfCode.Text), LayerName));
            extDataList.Add(new TypedValue((int)(DxfCode.Text), OrientationReference));
            // Counts go out as Int16 values and are read back through
            // GeneralUtility.Int16TypedValueToint.
            extDataList.Add(new TypedValue((int)(DxfCode.Int16), ReferenceCount));

            extDataList.Add(new TypedValue((int)(DxfCode.Int16), ComponentsList.Count));
            foreach (LabelStyleComponent component in ComponentsList)
            {
                // This string is handed to Type.GetType on reading, so it must name a type that
                // call can resolve; LabelStyleComponent itself does not override ToString, which
                // by default yields the full type name.
                extDataList.Add(new TypedValue((int)(DxfCode.Text), component.ToString()));
                component.XDataFieldsOut(ref extDataList);
            }
        }

        public virtual void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            // Reads fields strictly in the order XDataFieldsOut wrote them, starting just before
            // the style's first item and leaving the enumerator on the last item of the last
            // component so the caller can keep reading.
            extDataEnumerator.MoveNext();
            Name = (string)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            LayerName = (string)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            OrientationReference = (string)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            ReferenceCount = GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);


            extDataEnumerator.MoveNext();
            int count = GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);
            for (int i = 0; i < count; i++)
            {
                extDataEnumerator.MoveNext();

                // A name that Type.GetType cannot resolve yields null, and
                // Activator.CreateInstance then throws; the type also needs a public parameterless
                // constructor.
                Type type = Type.GetType((string)extDataEnumerator.Current.Value);
                LabelStyleComponent comp = Activator.CreateInstance(type) as LabelStyleComponent;
                // The parent is set before the fields are read: the setter fills empty anchors
                // with the style's first entity anchor and point, and XDataFieldsIn then
                // overwrites them with the stored values.
                comp.ParentLabelStyle = this;
                comp.XDataFieldsIn(extDataEnumerator);
                ComponentsList.Add(comp);
            }
        }


        public virtual void XmlIn(XmlNode node)
        {
            try
            {
                /// Name and layer
                {
                    // An absent attribute makes the indexer return null, so .Value throws
                    // NullReferenceException, which the catch below turns into
                    // InvalidOperationException.
                    string lsName = node.Attributes["name"].Value;
                    string lsLayerName = node.Attributes["layerName"].Value;
                    string lsOrientationRef = node.Attributes["orientationReference"].Value;

                    this.Name = lsName;
                    this.LayerName = lsLayerName;
                    bool hasLayer = false;
                    // Layer names are compared case-sensitively; the layer is created when no
                    // match exists so components can be placed on it.
                    foreach (acad.Common.AcadLayer layer in BelriRio.C13NApplication.AeccXApplication.ActiveDocument.Layers)
                    {
                        if (layer.Name == this.LayerName)
                        {
                            hasLayer = true;
                            break;
                        }
                    }
                    if (!hasLayer)
                        BelriRio.C13NApplication.AcadXApplication.ActiveDocument.Layers.Add(this.LayerName);
                    this.OrientationReference = lsOrientationRef;
                }
            }
            catch (NullReferenceException)
            {
                throw new InvalidOperationException("Can't find some attributes for Label Style.");
            }

            // Only Component elements under a direct Components child are read, and one without a
            // type attribute is skipped.
            XmlNodeList nodeList = node.SelectNodes("./Components/Component");
            foreach (XmlNode component in nodeList)
            {
                XmlAttribute typeAttribute = component.Attributes["type"];
                if (typeAttribute != null)
                {
                    string type = typeAttribute.Value;
                    LabelStyleComponent lsComp = CreateLabelStyleComponentByType(type);
                    // As with xdata loading, the parent is set first so empty anchors get
                    // defaults, then XmlIn replaces them with the node's values.
                    lsComp.ParentLabelStyle = this;
                    lsComp.XmlIn(component);
                    if (lsComp != null) ComponentsList.Add(lsComp);
                }
            }
        }

        /// <summary>
        /// Writes the style's attributes onto the given element and adds a Components child holding
        /// one Component element per component, the shape XmlIn reads back.
        /// </summary>
        public virtual void XmlOut(XmlDocument xmlDoc, XmlElement xmlElement)
        {
            // write name and layer
            XmlAttribute nameAttribute = xmlDoc.CreateAttribute("name");
            nameAttribute.Value = Name;
            
            XmlAttribute layerAttribute = xmlDoc.CreateAttribute("layerName");
            layerAttribute.Value = LayerName;

            XmlAttribute refAttribute = xmlDoc.CreateAttribute("orientationReference");
            refAttribute.Value = OrientationReference;

            // append to the root list...
            xmlElement.Attributes.Append(nameAttribute);
            xmlElement.Attributes.Append(layerAttribute);
            xmlElement.Attributes.Append(refAttribute);


            // construct the <Components> root node
            XmlElement nodeCompRoot = xmlDoc.CreateElement("Components");
            xmlElement.AppendChild(nodeCompRoot);

            // iterate through the components
            foreach (LabelStyleComponent component in ComponentsList)
            {
                XmlElement node = xmlDoc.CreateElement("Component");
                component.XmlOut(xmlDoc, node);
                nodeCompRoot.AppendChild(node);
            }
        }
        #endregion Serialization

        /// <summary>
        /// Every component draws its part of the one label, in list order.
        /// </summary>
        public void Draw(Label label)
        {
            foreach (LabelStyleComponent lsComponent in ComponentsList)
            {
                lsComponent.Draw(label);
            }
        }

        /// <summary>
        /// Returns the first component whose name matches exactly; on a miss it shows a message box
        /// and returns null.
        /// </summary>
        public LabelStyleComponent GetComponent(string componentName)
        {
            foreach (LabelStyleComponent comp in ComponentsList)
            {
                if (comp.ComponentName == componentName)
                {
                    return comp;
                }
            }
            C13NApplication.MessageBox("Error when get component from name");
            return null;
        }

        /// <summary>
        /// True when any component names deletedComponent as its anchor, that is, when removing it
        /// would leave another component without its anchor.
        /// </summary>
        internal bool IsAnchored(LabelStyleComponent deletedComponent)
        {
            foreach (LabelStyleComponent comp in ComponentsList)
            {
                if (comp.IsMyAnchorComponent(deletedComponent.ComponentName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// When the anchor points to a component name, this function will set it to the first default type
        /// </summary>
        /// <param name="anchorComponent"></param>
        internal void CleanUpAnchorRelationship(string anchorComponent)
        {
            // Each component whose anchor matches is reset to index 0 of both entity anchor lists,
            // and throws if either list is empty.
            foreach (LabelStyleComponent comp in ComponentsList)
            {
                comp.CleanUpAnchorRelationship(anchorComponent);
            }
        }

        #region Abstract 
        /// <summary>
        /// Names of the entity anchors the concrete style offers; index 0 is the default anchor
        /// given to new or reset components.
        /// </summary>
        public abstract System.Collections.Specialized.StringCollection GetEntityAnchorComponent();
        /// <summary>
        /// Anchor point names on the entity; index 0 is the default point.
        /// </summary>
        public abstract System.Collections.Specialized.StringCollection GetEntityAnchorPoints();
        public abstract System.Collections.Specialized.StringCollection GetContents();
        #endregion
        /// <summary>
        /// Maps the XML type key to a component; only "text", "reftext" and "block" are known, so
        /// "line" and "Dimension" from ComponentTypeXmlName throw here.
        /// </summary>
        static LabelStyleComponent CreateLabelStyleComponentByType(string type)
        {
            if (type == "text")
                return new LabelStyleComponentStaticText();
            else if (type == "reftext")
                return new LabelStyleComponentReferenceText();
            else if (type == "block")
                return new LabelStyleComponentBlock();
            else
                throw new ArgumentException("Unknown component type.");
        }
    }

    /// <summary>
    /// Base for one part of a label style. It keeps a name, visibility, a count of attachments and
    /// an anchor made of a component name plus a point name, and it reads its layer and orientation
    /// reference through the parent style.
    /// </summary>
    public abstract class LabelStyleComponent
    {
        static readonly string attributeNameComponentName = "name";
        static readonly string attributeNameAttachedCount = "attachedCount";
        static readonly string attributeNameVisible = "visible";
        static readonly string attributeNameAnchorComponent = "anchorComponent";
        static readonly string attributeNameAnchorPoint = "anchorPoint";
        /// <summary>
        /// This is the ONLY thing that's unique. This means that labels may be rendered separately.
        /// </summary>
        string componentName;
        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        /// <summary>
        /// Changed only by UpdateAttachedCount and by loading; it is written out with the component
        /// in both xdata and XML.
        /// </summary>
        int attachedCount;
        public int AttachedCount
        {
            get { return attachedCount; }
        }

        bool visibile;
        public bool Visibile
        {
            get { return visibile; }
            set { visibile = value; }
        }

        /// <summary>
        /// An empty string means no anchor has been chosen yet; the ParentLabelStyle setter
        /// replaces it with the style's default.
        /// </summary>
        string anchorComponent = string.Empty;
        public string AnchorComponent
        {
            get { return anchorComponent; }
            set { anchorComponent = value; }
        }

        string anchorPoint = string.Empty;
        public string AnchorPoint
        {
            get { return anchorPoint; }
            set { anchorPoint = value; }
        }

        LabelStyle parentLabelStyle;
        public LabelStyle ParentLabelStyle
        {
            get { return parentLabelStyle; }
            // Assigning a parent fills only empty anchor fields. A component with no anchor gets
            // index 0 of GetEntityAnchorComponent and of GetEntityAnchorPoints, while one already
            // anchored keeps its values. An empty collection makes the [0] indexer throw.
            set
            {
                parentLabelStyle = value;
                if (parentLabelStyle != null)
                {
                    if (AnchorComponent == string.Empty)
                        AnchorComponent = parentLabelStyle.GetEntityAnchorComponent()[0];
                    if (AnchorPoint == string.Empty)
                        AnchorPoint = parentLabelStyle.GetEntityAnchorPoints()[0];
                }
            }
        }

        /// <summary>
        /// Both this and OrientationReference read through the parent, so they throw
        /// NullReferenceException until ParentLabelStyle is set.
        /// </summary>
        public string LayerName { get { return parentLabelStyle.LayerName; } }

        public string OrientationReference { get { return parentLabelStyle.OrientationReference; } }

        #region Constructors
        /// <summary>
        /// Used when a component is created by reflection during xdata loading; the name stays null
        /// and Visibile false until the fields are read.
        /// </summary>
        public LabelStyleComponent()
        { }

        public LabelStyleComponent(string componentName, LabelStyle parentLabelStyle)
        {
            this.ComponentName = componentName;
            this.Visibile = true;
            // Set last; since the anchors are still empty, they receive the style's defaults.
            this.ParentLabelStyle = parentLabelStyle;
        }

        public LabelStyleComponent(LabelStyleComponent lc)
        {
            this.ComponentName = lc.ComponentName;
            this.Visibile = lc.Visibile;
            this.AnchorComponent = lc.AnchorComponent;
            this.AnchorPoint = lc.AnchorPoint;
            // Anchors are copied before the parent is set, so the setter sees them as non-empty
            // and keeps them; attachedCount is not copied and starts at 0.
            this.ParentLabelStyle = lc.ParentLabelStyle;
        }

        #endregion Constructors

        #region Abstract methods
        public abstract LabelingCommon.ComponentType TheType { get; }
        public abstract void Draw(Label label);
        public abstract LabelStyleComponent Copy();
        #endregion Abstract methods

        /// <summary>
        /// true adds one attachment and false removes one.
        /// </summary>
        public void UpdateAttachedCount(bool incre)
        {
            if (incre)
            {
                attachedCount++;
            }
            else
            {
                attachedCount--;
            }
        }

        #region Serialization of basic components
        public virtual void XDataFieldsOut(ref ArrayList extDataList)
        {
            // Field order here must match XDataFieldsIn exactly, since reading is positional.
            extDataList.Add(new TypedValue((int)(DxfCode.Text), this.ComponentName));
            extDataList.Add(new TypedValue((int)(DxfCode.Int16), this.AttachedCount));
            extDataList.Add(new TypedValue((int)(DxfCode.Bool), this.Visibile));
            extDataList.Add(new TypedValue((int)(DxfCode.Text), this.AnchorComponent));
            extDataList.Add(new TypedValue((int)(DxfCode.Text), this.AnchorPoint));
        }

        /// <summary>
        /// Deserialize a label style component
        /// </summary>
        /// <param name="extDataEnumerator"></param>
        public virtual void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            extDataEnumerator.MoveNext();
            this.ComponentName = (string)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            // Written to the field because AttachedCount has no setter.
            this.attachedCount = GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);
            extDataEnumerator.MoveNext();
            this.Visibile = Convert.ToBoolean(extDataEnumerator.Current.Value);
            extDataEnumerator.MoveNext();
            this.AnchorComponent = (string)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            this.AnchorPoint = (string)extDataEnumerator.Current.Value;
        }

        public virtual void XmlIn(XmlNode node)
        {
            try
            {
                ComponentName = node.Attributes["name"].Value;
                // Missing attributes surface as NullReferenceException and are rethrown as
                // InvalidOperationException; a value that fails Convert parsing throws
                // FormatException, which is not caught.
                attachedCount = Convert.ToInt32(node.Attributes["attachedCount"].Value);
                AnchorComponent = node.Attributes["anchorComponent"].Value;
                AnchorPoint = node.Attributes["anchorPoint"].Value;
                Visibile = Convert.ToBoolean(node.Attributes["visible"].Value);
            }
            catch (NullReferenceException x)
            {
                throw new InvalidOperationException("Can't find some of the attributes.", x);
            }
        }

        public virtual void XmlOut(XmlDocument xmlDoc, XmlElement node)
        {
            XmlAttribute nameAttribute = xmlDoc.CreateAttribute("name");
            nameAttribute.Value = ComponentName;

            XmlAttribute countAttribute = xmlDoc.CreateAttribute("attachedCount");
            countAttribute.Value = Convert.ToString(attachedCount);

            XmlAttribute anchorAttribute = xmlDoc.CreateAttribute("anchorComponent");
            anchorAttribute.Value = AnchorComponent;

            XmlAttribute anchorPointAttribute = xmlDoc.CreateAttribute("anchorPoint");
            anchorPointAttribute.Value = AnchorPoint;

            XmlAttribute visibleAttribute = xmlDoc.CreateAttribute("visible");
            // Convert.ToString of a bool gives "True" or "False", which Convert.ToBoolean in XmlIn
            // accepts.
            visibleAttribute.Value = Convert.ToString(Visibile);

            node.Attributes.Append(nameAttribute);
            node.Attributes.Append(countAttribute);
            node.Attributes.Append(anchorAttribute);
            node.Attributes.Append(anchorPointAttribute);
            node.Attributes.Append(visibleAttribute);
        }
        #endregion

        #region Validation functions
        public virtual bool ValidateProperties()
        {
            return true;
        }

        /// <summary>
        /// Tests if the strAnchoredComponentName can possibly serve as the anchoring component for this LabelStyleComponent
        /// NOTE: Users need to ensure that strAnchoredComponentName is currently NOT an anchoring component.
        /// </summary>
        /// <param name="strAnchoredComponentName"></param>
        /// <returns></returns>
        public bool IsValidAnchoredComponent(string strAnchoredComponentName)
        {
            // test for simple equality
            if (this.ComponentName == strAnchoredComponentName)
                return false;

            // else: test for LOOP RELATIONSHIP + EXISTENCE
            StringCollection anchorableCompNames = this.ParentLabelStyle.GetEntityAnchorComponent();
            // if it's in one of the base LabelStyle components, passes the test
            if (anchorableCompNames.Contains(strAnchoredComponentName))
            {
                return true;
            }
            else
            {
                // if it's not (meaning another LabelStyle component), need to check if loop relationship is formed
                string name = strAnchoredComponentName;
                // Follow the anchor chain from the candidate. Reaching an entity anchor means the
                // chain ends on the drawing entity and is valid, while coming back to this
                // component means anchoring would form a loop. Example: for this component C and
                // candidate B, where B anchors to A and A to an entity anchor, the second step
                // finds the entity anchor and returns true; if B anchored to C, the first step
                // reaches C and returns false.
                do
                {
                    name = ParentLabelStyle.GetComponent(name).AnchorComponent;
                    if (anchorableCompNames.Contains(name))
                        return true;
                }
                while (name != this.ComponentName);
                return false;
            }
        }

        internal virtual bool IsMyAnchorComponent(string anchorComponent)
        {
            // Exact, case-sensitive name comparison.
            if (anchorComponent == AnchorComponent)
                return true;
            return false;
        }

        /// <summary>
        /// When the anchor points to a component name, this function will set it back to the first of its type
        /// </summary>
        /// <param name="anchorComponent"></param>
        internal virtual void CleanUpAnchorRelationship(string anchorComponent)
        {
            if (anchorComponent == AnchorComponent)
            {
                StringCollection entityAnchorComponent = ParentLabelStyle.GetEntityAnchorComponent();
                StringCollection entityAnchorPoint = ParentLabelStyle.GetEntityAnchorPoints();

                if ((entityAnchorComponent.Count > 0) && (entityAnchorPoint.Count > 0))
                {
                    AnchorComponent = entityAnchorComponent[0];
                    AnchorPoint = entityAnchorPoint[0];
                }
                else
                    throw new System.Exception("Empty entity anchor components or empty anchor points!");
            }
        }
        #endregion

        /// <summary>
        /// Get the anchor point on drawing entity
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        protected Point3d GetAnchorPointFromAnchorComponent(Label label)
        {
            StringCollection entityAnchorComponent = ParentLabelStyle.GetEntityAnchorComponent();
            // An entity anchor is resolved by the label itself. Otherwise the anchor component is
            // asked for the position of its point named AnchorPoint, and that component resolves
            // its own anchor the same way, so the recursion walks the same chain
            // IsValidAnchoredComponent checks.
            if (entityAnchorComponent.Contains(AnchorComponent))
                return label.GetInsertPoint(AnchorPoint);
            else
                return ParentLabelStyle.GetComponent(AnchorComponent).GetAnchorPointPosition(label, AnchorPoint);
        }

        /// <summary>
        /// Where the named anchor point of this component lies for the given label; components
        /// anchored to this one call it.
        /// </summary>
        public abstract Point3d GetAnchorPointPosition(Label label, string anchorPointType);

        /// <summary>
        /// Get matrix transform from v1:{origin, <1,0,0>, <0,1,0>} to v2:{origin, vector, y:z} where both y and z are normalized & perpendicular to the orientation vector
        /// </summary>
        /// <param name="vecOrientation"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        protected Matrix3d GetTransformMatrix(Vector3d vecOrientation, Point3d origin)
        {
            // Maps world X to vecOrientation and world Y to Z cross vecOrientation, which is
            // vecOrientation turned 90 degrees counterclockwise in the XY plane, keeping Z and the
            // origin. Example: vecOrientation (0,1,0) sends X to (0,1,0) and Y to (-1,0,0), a 90
            // degree rotation about origin.
            Matrix3d resultMatrix = Matrix3d.AlignCoordinateSystem(origin,
                                                                   Vector3d.XAxis,
                                                                   Vector3d.YAxis,
                                                                   Vector3d.ZAxis,
                                                                   origin,
                                                                   vecOrientation,
                                                                   Vector3d.ZAxis.CrossProduct(vecOrientation),
                                                                   Vector3d.ZAxis);
            return resultMatrix;
        }
    }
}
