/*
 * Covers the plugin plumbing around the components: the unit-choosing parameter's context menu and
 * saved state, and the Tools helpers for listing enums, resolving file paths and turning goo into
 * connection modifications. It also checks the template goo, the plugin info and the icon
 * resources. Chunk keeps named strings in a dictionary so a parameter can be written and read back
 * without a Grasshopper file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using IdeaParametric.Connection;
using IdeaParametric.Modifications;
using PrideZa.Grasshopper;
using PrideZa.IOM2Rhino.RhinoObjects;
using VeltaLio.Components.OpenModelCreate;
using VeltaLio.GHGoo;
using Xunit;

namespace VeltaLio.Tests
{
    public class PluginTests
    {
        /// <summary>A document's store of named items, as Grasshopper hands it to a parameter.</summary>
        private sealed class Chunk : GH_IWriter, GH_IReader
        {
            /// <summary>
            /// SetString overwrites an existing name, and GetString on a name never set throws
            /// KeyNotFoundException.
            /// </summary>
            private readonly Dictionary<string, string> items = new Dictionary<string, string>();

            public void SetString(string itemName, string itemValue) => items[itemName] = itemValue;

            public bool ItemExists(string itemName) => items.ContainsKey(itemName);

            public string GetString(string itemName) => items[itemName];
        }

        [Fact]
        public void The_unit_menu_lists_the_units_and_a_click_selects_one()
        {
            var parameter = new Param_Unitized(UnitType.Length);
            var menu = new ContextMenuStrip();
            parameter.AppendAdditionalMenuItems(menu);
            // The parameter adds exactly one top-level menu item, a submenu of units.
            var units = (ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single();

            Assert.Equal("Length Unit", units.Text);
            Assert.Equal(Enum.GetNames(typeof(LengthUnit)), units.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Text));
            // Before any choice is made, the first unit is the checked one.
            Assert.True(((ToolStripMenuItem)units.DropDownItems[0]).Checked);

            // A new menu is built after the click, so its check marks reflect the parameter's
            // current unit.
            units.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Text == "Foot").PerformClick();
            var again = new ContextMenuStrip();
            parameter.AppendAdditionalMenuItems(again);
            var checkedUnits = ((ToolStripMenuItem)again.Items[0]).DropDownItems.Cast<ToolStripMenuItem>().Where(i => i.Checked).Select(i => i.Text);
            Assert.Equal(new[] { "Foot" }, checkedUnits);
            // The click records exactly one object change, of kind Options.
            Assert.Equal(GH_ObjectEventType.Options, Assert.Single(parameter.ObjectChanges));

            var saved = new Chunk();
            parameter.Write(saved);
            var reopened = new Param_Unitized(UnitType.Length);
            // Reading the chunk written by the first parameter restores Foot on a brand-new one.
            reopened.Read(saved);
            var reopenedMenu = new ContextMenuStrip();
            reopened.AppendAdditionalMenuItems(reopenedMenu);
            Assert.Equal("Foot", ((ToolStripMenuItem)reopenedMenu.Items[0]).DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Checked).Text);
        }

        [Fact]
        public void Enums_list_for_grasshopper_and_paths_follow_the_document()
        {
            // The text is the type name and a colon, then each value-name pair followed by a comma
            // and a space, including a trailing one. Names and values come out in declaration
            // order.
            Assert.Equal("CutPart:0-KeepPart1, 1-KeepPart2, ", Tools.ListEnums(typeof(CutPart), out var names, out var values));
            Assert.Equal(new[] { "KeepPart1", "KeepPart2" }, names);
            Assert.Equal(new[] { 0, 1 }, values);

            var folder = Path.GetTempPath();
            var component = new IomCreatePlate();
            var directory = "unchanged";
            // A component that belongs to no document gives false.
            Assert.False(Tools.GetGhFileDirectory(component, ref directory));
            var document = new GH_Document();
            document.AddObject(component, false);
            // In a document with no file path, an empty name has nothing to derive from and throws
            // a plain Exception.
            Assert.Throws<Exception>(() => Tools.FilepathInDefaultGrasshopperFolder("", document, ".xml", true));

            document.FilePath = Path.Combine(folder, "frame.gh");
            Assert.True(Tools.GetGhFileDirectory(component, ref directory));
            Assert.Equal(Path.GetDirectoryName(document.FilePath), directory);
            // An empty name takes the document's file name with the extension swapped. A bare name
            // such as joint is placed in the document's folder.
            Assert.Equal(Path.Combine(folder, "frame.xml"), Tools.FilepathInDefaultGrasshopperFolder("", document, ".xml", true));
            Assert.Equal(Path.Combine(folder, "joint.xml"), Tools.FilepathInDefaultGrasshopperFolder("joint", document, ".xml", true));
            // With the last flag false, the path is returned unchanged.
            Assert.Equal("/other/joint", Tools.FilepathInDefaultGrasshopperFolder("/other/joint", document, ".xml", false));

            // Extension matching ignores case. With the last flag true the file must also exist,
            // so the missing file fails.
            Assert.True(Tools.checkPathExtension("model.XML", ".xml", false));
            Assert.False(Tools.checkPathExtension(Path.Combine(folder, "missing.xml"), ".xml", true));
            Assert.False(Tools.checkPathExtension("model.txt", ".xml", false));
        }

        [Fact]
        public void Goo_becomes_modifications_in_order_and_unknown_goo_is_reported()
        {
            var full = new IdeaTemplateAssignFull("frame.contemp");
            var partial = new IdeaTemplateAssignPartial("plate.contemp");
            var parameters = new Dictionary<string, double> { { "Thickness", 0.02 } };
            var unknown = new GH_IdeaPin("M16");
            var goo = new List<IGH_Goo>
            {
                new GH_IdeaLoadEffect("LE1"), new GH_ConnectionTemplateAssign(partial), new GH_IdeaParameterSet(parameters), unknown,
                new GH_IdeaCodeSetup("EN"), new GH_ConnectionTemplateAssign(full), new GH_IdeaLoadEffect("LE2")
            };
            var component = new IomCreatePlate();

            // The assert shows the output order: parameters, code setup, full template, loading,
            // then partial template. This order holds regardless of the input order.
            var modifications = Tools.ModifcationsFromGoo(goo, component);

            Assert.Equal(new[] { typeof(IdeaModifyConnectionParameters), typeof(IdeaModifyCodeSetup), typeof(IdeaModifyApplyTemplate_Full), typeof(IdeaModifyConnectionLoading), typeof(IdeaModifyApplyTemplate_Partial) },
                modifications.Select(m => m.GetType()));
            // Both load effects merge into one loading modification, in their input order.
            Assert.Equal(new[] { "LE1", "LE2" }, ((IdeaModifyConnectionLoading)modifications[3]).LoadEffects);
            Assert.Same(partial, ((IdeaModifyApplyTemplate_Partial)modifications[4]).Template);
            // The pin goo produces no modification and is reported once, by name, on the component
            // passed in.
            Assert.Equal(new[] { "M16 cannot be used as a Modification" }, component.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void The_template_goo_and_the_plugin_info_and_icons()
        {
            var assign = new GH_ConnectionTemplateAssign(new IdeaTemplateAssignFull("frame.contemp"));
            // Duplicate shares the wrapped template rather than copying it.
            var copy = (GH_ConnectionTemplateAssign)assign.Duplicate();
            Assert.Same(assign.Value, copy.Value);
            // ToString gives the template's type name and path. An empty goo prints Null.
            Assert.Equal("IdeaTemplateAssignFull frame.contemp", assign.ToString());
            Assert.Equal("Null", new GH_ConnectionTemplateAssign().ToString());
            // Reading from a null reader returns false.
            Assert.False(assign.Read(null));

            var info = new VeltaLioInfo();
            Assert.Equal(new Guid("0729AFFD-7A74-48CA-B210-519B87461343"), info.Id);
            // The plugin icon is 24 pixels wide.
            Assert.Equal(24, info.Icon.Width);
            Assert.NotNull(Properties.Resources.plate_add);
            Assert.NotNull(Properties.Resources.cut_add);
            Assert.NotNull(Properties.Resources.bolt_grid_add);
        }
    }
}
