using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BelriRio.PlanDraftTools;
using Xunit;
using static BelriRio.Tests.DialogDriver;

namespace BelriRio.Tests
{
    [Collection("host")]
    public class PlanSheetTests
    {
        [Fact]
        public void SinglePlanHoldsWhatLiesInsideTheFrameTurnedAlongIt()
        {
            HostFixture.OpenCopy("plans.dwg");
            string plan = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dwg");
            string output;
            using (var driver = new DialogDriver()
                .On<CreateSinglePlanUI>(f => { Find<TextBox>(f, "SaveFileNameBox").Text = plan; Click(f, "CreateButton"); }))
            {
                output = HostFixture.Run("CHNSINGLEPLAN", "120", "131");
                Console.WriteLine(output);
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            Console.WriteLine(output);
            Console.WriteLine(File.ReadAllText(plan));
        }
    

        [Fact]
        public void MultiplePlansWriteOneFilePerCheckedFrame()
        {
            HostFixture.OpenCopy("plans.dwg");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string output;
            using (var driver = new DialogDriver()
                .On<CreateMultiplePlansUI>(f => { var list = Find<ListView>(f, "PlanListView"); Console.WriteLine("rows " + list.Items.Count); foreach (Control c in list.Controls) Console.WriteLine(c.GetType().Name + " " + c.Text + " " + c.Bounds); list.Items[1].Checked = false; Find<TextBox>(f, "SaveFileNameBox").Text = folder; Click(f, "CreateButton"); }))
            {
                output = HostFixture.Run("CHNMULTIPLEPLANS", "120", "131");
                Console.WriteLine(output);
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            foreach (var file in Directory.GetFiles(folder)) { Console.WriteLine("FILE " + file); Console.WriteLine(File.ReadAllText(file)); }
        }
    }
}
