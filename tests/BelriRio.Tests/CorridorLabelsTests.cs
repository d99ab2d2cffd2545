/*
 * Drives CHNCORRIDORLABELS through its dialogs with DialogDriver and checks what it leaves behind:
 * the label entities on layer ROAD-LABELS and the corridor's "Labels" Xrecord. Each test opens its
 * own copy of a test drawing through HostFixture and queues the dialog steps before it runs the
 * command. Once the command returns, it checks the driver's Done and Messages and then the
 * drawing. LabelEntities turns LIST output into sorted, handle-free, rounded lines, so the labels
 * of two drawings, or of one drawing before and after a redraw, can be compared line for line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BelriRio.Tools.Corridor.CorridorLabel;
using Xunit;
using static BelriRio.Tests.DialogDriver;

namespace BelriRio.Tests
{
    /// <summary>
    /// Shares the one HostFixture with the other "host" classes, so xUnit runs these tests one
    /// after another rather than in parallel against the single active document.
    /// </summary>
    [Collection("host")]
    public class CorridorLabelsTests
    {
        /// <summary>
        /// Read on each use, so after OpenCopy or OPEN it gives the drawing that is active now, not
        /// one from an earlier test.
        /// </summary>
        static Database Db { get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>The drawn label entities as LIST prints them, without their handles, numbers rounded.</summary>
        internal static string[] LabelEntities()
        {
            // Drops the first word of each line and rounds every number, exponent form included,
            // to 6 places. Adding 0.0 turns a rounded -0 into 0, so "-1E-12" and "0" both print as
            // "0". The lines are sorted so the result does not depend on the order LIST prints
            // them in.
            return HostFixture.Run("LIST").Split('\n').Where(l => l.Contains("layer=ROAD-LABELS"))
                .Select(l => Regex.Replace(l.Substring(l.IndexOf(' ') + 1).Trim(), @"-?\d+(\.\d+)?(E-?\d+)?", m => (Math.Round(double.Parse(m.Value, CultureInfo.InvariantCulture), 6) + 0.0).ToString(CultureInfo.InvariantCulture)))
                .OrderBy(l => l).ToArray();
        }

        /// <summary>The corridor's "Labels" record.</summary>
        internal static TypedValue[] LabelsRecord()
        {
            // First throws if the drawing has no corridor named Road.
            var corridor = Db.Objects.OfType<Autodesk.Civil.DatabaseServices.Corridor>().First(c => c.Name == "Road");
            var dict = (DBDictionary)corridor.ExtensionDictionary.GetObject(OpenMode.ForRead);
            return ((Xrecord)dict.GetAt("Labels").GetObject(OpenMode.ForRead)).Data.AsArray();
        }

        /// <summary>
        /// The same label is checked three times: as first drawn, after a save and reopen with a
        /// redraw, and after an XML export and an import into a fresh copy.
        /// </summary>
        [Fact]
        public void NewLabelIsDrawnAtEachStationOnBothSidesStoredWithTheCorridorAndExportedAndImported()
        {
            // The path is kept so the saved drawing can be opened again further down.
            string drawing = HostFixture.OpenCopy("corridor.dwg");
            string xml = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // Steps run in order: the first CorridorLabelsUI step opens Label_Properties from
            // inside itself. The last step waits until that dialog's modal loop has returned,
            // because the driver holds back windows that were already open when a running step
            // began.
            using (var driver = new DialogDriver()
                .On<CorridorLabelsUI>(f => { Click(f, "BtnNew"); Click(f, "BtnEdit"); })
                .On<Label_Properties>(f =>
                {
                    var grid = Find<PropertyGrid>(f, "m_pgCompProp");
                    // The context menu is read from the form's private field, since Find searches
                    // only the form's Controls.
                    var menu = (ContextMenuStrip)Field(f, "contextMenuStrip1");
                    menu.Items[0].PerformClick();                         // text, at feature line 1
                    menu.Items[1].PerformClick();                         // block
                    // SetProperty changes whatever object the grid shows, so each set must come
                    // right after the menu click that adds its component.
                    SetProperty(grid, "BlockName", "MARK");
                    SetProperty(grid, "YOffset", 2.0);
                    menu.Items[2].PerformClick();                         // line, 1 long at 90 degrees
                    SetProperty(grid, "Angle", 90.0);
                    menu.Items[4].PerformClick();                         // dimension to feature line 2
                    SetProperty(grid, "Offset", 1.5);
                    Click(f, "m_btnOk");
                })
                .On<CorridorLabelsUI>(f => Click(f, "BtnOk")))
            {
                // Run returns only after the command and all its dialogs have closed, so Done and
                // Messages are final here.
                HostFixture.Run("CHNCORRIDORLABELS", "120");
                Assert.True(driver.Done);
                // Empty Messages means no message box came up that a step did not answer.
                Assert.Empty(driver.Messages);
            }

            // Stations 0, 100 and 200, left and right: a text, a block and a line each, and a
            // dimension with its mirror.
            var drawn = Db.ModelSpace().Where(e => e.Layer == "ROAD-LABELS").ToList();
            Assert.Equal(6, drawn.OfType<MText>().Count());
            Assert.Equal(6, drawn.OfType<BlockReference>().Count());
            Assert.Equal(6, drawn.OfType<Line>().Count());
            // Twelve dimensions are one plus its mirror at each of the six station and side
            // places.
            Assert.Equal(12, drawn.OfType<AlignedDimension>().Count());
            Assert.Contains(drawn.OfType<MText>(), t => t.Location.IsEqualTo(new Point3d(100, -3.5, 11)) && t.Contents == "Label Text");
            // The block sits 2 above the text point at its station (3.5 + 2 = 5.5), which is the
            // YOffset set above.
            Assert.Contains(drawn.OfType<BlockReference>(), b => b.Position.IsEqualTo(new Point3d(200, 5.5, 12)));
            // The line runs 1 long straight up from the text point, as set by Angle 90.
            Assert.Contains(drawn.OfType<Line>(), l => l.StartPoint.IsEqualTo(new Point3d(0, 3.5, 10)) && l.EndPoint.IsEqualTo(new Point3d(0, 4.5, 10)));
            // The dimension runs from the text point to the second point at -8, and its line is
            // 1.5 back in X (100 - 1.5 = 98.5), which is the Offset set above.
            Assert.Contains(drawn.OfType<AlignedDimension>(), d => d.XLine1Point.IsEqualTo(new Point3d(100, -3.5, 11)) && d.XLine2Point.IsEqualTo(new Point3d(100, -8, 10)) && d.DimLinePoint.IsEqualTo(new Point3d(98.5, -3.5, 11)));
            var record = LabelsRecord();
            // The first value is the label count: 1 here, and a lone 0 once the only label is
            // deleted.
            Assert.Equal(1, System.Convert.ToInt32(record[0].Value));
            // Three string values from index 7: two names, then the layer.
            Assert.Equal(new object[] { "ETW", "Daylight", "ROAD-LABELS" }, record.Skip(7).Take(3).Select(v => v.Value));
            // Snapshot kept to compare the redrawn and the imported labels against.
            string[] labelsA = LabelEntities();

            // Saved and opened again, the dialog lists the label; it is exported to XML and drawn
            // again in place of the entities drawn before.
            HostFixture.Run("SAVE", "OPEN " + drawing);
            // The list is read inside the step, while the dialog is still open.
            string listed = null;
            using (var driver = new DialogDriver()
                .On<CorridorLabelsUI>(f => { listed = f.labelList.Items[0].SubItems[1].Text + "/" + f.labelList.Items.Count; Click(f, "BtnExport"); })
                .OnFileDialog(xml)
                .On<CorridorLabelsUI>(f => Click(f, "BtnOk")))
            {
                HostFixture.Run("CHNCORRIDORLABELS", "120");
                Assert.True(driver.Done);
            }
            // The list's second column matches the record's second value; "/1" says the list holds
            // a single label.
            Assert.Equal(record[1].Value + "/1", listed);
            // An equal sorted list shows the redraw left no second copy of any entity.
            Assert.Equal(labelsA, LabelEntities());
            var doc = new XmlDocument();
            doc.Load(xml);
            // One node for each component added above: text, block, line and dimension.
            Assert.Equal(4, doc.SelectNodes("//Component").Count);
            // "True" is the bool's text form, for the dimension drawn with its mirror.
            Assert.Equal("True", doc.SelectSingleNode("//Component[@type='Dimension']/@Mirror").Value);

            // Imported into a fresh copy of the drawing, the label draws the same entities.
            HostFixture.OpenCopy("corridor.dwg");
            // Import fills the list from the XML, and Edit then OK on the properties dialog lead
            // to drawing, as in the first run.
            using (var driver = new DialogDriver()
                .On<CorridorLabelsUI>(f => Click(f, "BtnImport"))
                .OnFileDialog(xml)
                .On<CorridorLabelsUI>(f => Click(f, "BtnEdit"))
                .On<Label_Properties>(f => Click(f, "m_btnOk"))
                .On<CorridorLabelsUI>(f => Click(f, "BtnOk")))
            {
                HostFixture.Run("CHNCORRIDORLABELS", "120");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            // The handles in this new copy differ, but LabelEntities leaves them out, so the lists
            // compare equal.
            Assert.Equal(labelsA, LabelEntities());
        }

        [Fact]
        public void TextAnchoredToARotatedBlockSitsOnTheBlocksCorner()
        {
            HostFixture.OpenCopy("corridor.dwg");
            using (var driver = new DialogDriver()
                .On<CorridorLabelsUI>(f => { Click(f, "BtnNew"); Click(f, "BtnEdit"); })
                .On<Label_Properties>(f =>
                {
                    var grid = Find<PropertyGrid>(f, "m_pgCompProp");
                    var menu = (ContextMenuStrip)Field(f, "contextMenuStrip1");
                    menu.Items[1].PerformClick();                         // block, 2 high, top left on the anchor, at 90 degrees
                    SetProperty(grid, "BlockName", "MARK");
                    SetProperty(grid, "BlockHeight", 2.0);
                    // Top-left attachment puts the block's top-left corner, not its centre, on the
                    // anchor.
                    SetProperty(grid, "Attachment", Common.AttachPosition_Block.Topleft);
                    SetProperty(grid, "RotateAngle", 90.0);
                    menu.Items[0].PerformClick();                         // text at the block's top left
                    // Anchors the text to the block component, not to a feature line.
                    SetProperty(grid, "AnchorComponent", "Block:1");
                    Click(f, "m_btnOk");
                })
                .On<CorridorLabelsUI>(f => Click(f, "BtnOk")))
            {
                HostFixture.Run("CHNCORRIDORLABELS", "120");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }

            // The block (a circle 2 across) turns about its insertion point, so its top left
            // corner, where the text goes, is 1 left of and 1 below that point.
            var drawn = Db.ModelSpace().Where(e => e.Layer == "ROAD-LABELS").ToList();
            // One text per station and side: 3 stations times 2 sides.
            Assert.Equal(6, drawn.OfType<MText>().Count());
            // Only X and Y are compared. Each text must sit 1 left of and 1 below some block's
            // insertion point: a block at 200,5.5 gives a text at 199,4.5.
            Assert.All(drawn.OfType<MText>(), t => Assert.Contains(drawn.OfType<BlockReference>(),
                b => new Point2d(b.Position.X - 1, b.Position.Y - 1).IsEqualTo(new Point2d(t.Location.X, t.Location.Y))));
        }
    }

    [Collection("host")]
    public class CorridorLabelsChoiceTests
    {
        [Fact]
        public void CorridorOnTwoBaselinesAsksAgainUntilOneOfItsAlignmentsIsPicked()
        {
            HostFixture.OpenCopy("corridor.dwg");
            string title = null, output;
            // The title is captured before Cancel, because Cancel closes the form.
            using (var driver = new DialogDriver().On<CorridorLabelsUI>(f => { title = f.Text; Click(f, "BtnCancel"); }))
            {
                output = HostFixture.Run("CHNCORRIDORLABELS", "121", "113", "112");
                Assert.True(driver.Done);
            }
            // Three answers give two prompts, so the prompt is asked again before the last answer
            // is taken.
            Assert.Equal(2, Regex.Matches(output, "Select an alignment:").Count);
            // The title names both the corridor and the alignment that was finally picked.
            Assert.Equal("Corridor Labels - Junction / Ramp-CL", title);
        }

        [Fact]
        public void DeletedLabelIsErasedAndNoLongerStored()
        {
            HostFixture.OpenCopy("corridor-labelled.dwg");
            // corridor-labelled.dwg starts with 30 label entities.
            Assert.Equal(30, CorridorLabelsTests.LabelEntities().Length);
            using (var driver = new DialogDriver()
                .On<CorridorLabelsUI>(f => Click(f, "BtnDelete"))
                .OnMessageBox("OK")
                .On<CorridorLabelsUI>(f => Click(f, "BtnOk")))
            {
                HostFixture.Run("CHNCORRIDORLABELS", "120");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            Assert.Empty(CorridorLabelsTests.LabelEntities());
            // Once the last label is deleted, the record keeps only its count, stored as a short.
            Assert.Equal(new object[] { (short)0 }, CorridorLabelsTests.LabelsRecord().Select(v => v.Value));
        }
    }

    static class DatabaseExtensions
    {
        public static System.Collections.Generic.IEnumerable<Entity> ModelSpace(this Database db)
        {
            // Filters by the current space's id, so this yields the entities of whichever space is
            // current, and nothing nested inside blocks.
            return db.Objects.OfType<Entity>().Where(e => e.OwnerId == db.CurrentSpaceId);
        }
    }
}
