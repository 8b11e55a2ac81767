/*
 * Tests of the plan manager's import list and drawing view. One builds a backup folder of two
 * plans, lets clsImportList read it, and inspects the private plan list by reflection to check the
 * plan data, drawings and images found for each plan. The other sets a drawing path on
 * customDxfView and checks the label text it shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VelvaDex;
using Xunit;

namespace Tests
{
    /// <summary>The plan manager's classes that load without WPF.</summary>
    public class VelvaDexTests
    {
        [Fact]
        public void BackupFolderIsReadPlanByPlan()
        {
            // The backup holds one full plan, with a .PLA file, a DXF folder that also contains a
            // .txt, and an images folder, plus one empty plan folder.
            string backup = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            string plan = Path.Combine(backup, "山田邸");
            Directory.CreateDirectory(Path.Combine(plan, "山田邸_DXF"));
            Directory.CreateDirectory(Path.Combine(plan, "山田邸_Images"));
            File.WriteAllText(Path.Combine(plan, "山田邸.PLA"), "");
            File.WriteAllText(Path.Combine(plan, "山田邸_DXF", "1F.DXF"), "");
            File.WriteAllText(Path.Combine(plan, "山田邸_DXF", "memo.txt"), "");
            File.WriteAllText(Path.Combine(plan, "山田邸_Images", "外観.png"), "");
            Directory.CreateDirectory(Path.Combine(backup, "鈴木邸"));

            clsImportList import = new clsImportList();
            import.ReadBackup(backup);

            // The private mlstPlan list is read by reflection, then sorted by ordinal name so the
            // test does not depend on the order ReadBackup finds folders in.
            List<clsImportPlan> plans = (List<clsImportPlan>)typeof(clsImportList).GetField("mlstPlan", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(import);
            plans.Sort((a, b) => string.CompareOrdinal(a.mstrPlanName, b.mstrPlanName));
            Assert.Equal(new[] { "山田邸", "鈴木邸" }, plans.ConvertAll(p => p.mstrPlanName).ToArray());
            clsImportPlan yamada = plans[0];
            Assert.True(File.Exists(yamada.mstrPlanData));
            // memo.txt is left out; only the .DXF file counts as a drawing.
            Assert.Equal(new[] { "1F.DXF" }, yamada.mlstDXFs.ConvertAll(Path.GetFileName).ToArray());
            Assert.Equal(new[] { "外観.png" }, yamada.mlstImages.ConvertAll(Path.GetFileName).ToArray());
            Assert.Empty(yamada.mlstTeians);
            // The empty folder still becomes a plan, with empty lists.
            Assert.Empty(plans[1].mlstDXFs);
        }

        [Fact]
        public void DrawingViewShowsTheDrawingItIsGiven()
        {
            customDxfView view = new customDxfView();
            view.SetImagePath("/data/DXF/山田邸/1F.DXF", "");
            // With an empty title the label shows the file name; with a title, it shows the title.
            Assert.Equal("1F.DXF", view.Controls.Find("label1", true)[0].Text);
            view.SetImagePath("/data/DXF/山田邸/1F.DXF", "1階平面図");
            Assert.Equal("1階平面図", view.Controls.Find("label1", true)[0].Text);
        }
    }
}
