/*
 * A number parameter that lets the user pick a display unit from its context menu. Unit decides
 * which one enum submenu is built when the menu opens. A click stores the choice in the matching
 * field and raises an Options change. All seven unit selections are kept side by side, and Write
 * and Read store and restore them by name around the base parameter data.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using System;
using System.Windows.Forms;

namespace VeltaLio
{
    public class Param_Unitized : Param_Number, IDisposable
    {
        /// <summary>
        /// Only the submenu for this unit type is offered, but every selection field is still
        /// saved.
        /// </summary>
        public UnitType Unit;

        private LengthUnit _selectedUnit;

        /// <summary>
        /// Each selection starts at its enum's default (zero) value until the user picks one or a
        /// document is read.
        /// </summary>
        private LengthUnit selectedLengthUnit;
        private ForceUnit selectedForceUnit;
        private MomentUnit selectedMomentUnit;
        private StressUnit selectedStressUnit;
        private TemperatureUnit selectedTemperatureUnit;
        private TimeUnit selectedTimeUnit;
        private AngleUnit selectedAngleUnit;

        public Param_Unitized(UnitType unit)
        {
            this.Unit = unit;
        }

        public override GH_Exposure Exposure
        {
            get
            {
                // Hidden exposure keeps this parameter off the toolbar.
                return GH_Exposure.hidden;
            }
        }

        private void Menu_ItemAccessClicked(object sender, EventArgs e)
        {
            // The guard skips re-solving when the access is already item; otherwise Obsolete plus
            // ExpireSolution(true) makes the document recompute with the new access.
            if (this.Access != GH_ParamAccess.item)
            {
                this.Access = GH_ParamAccess.item;
                this.OnObjectChanged(GH_ObjectEventType.Obsolete);
                this.ExpireSolution(true);
            }
        }

        private void Menu_ListAccessClicked(object sender, EventArgs e)
        {
            if (this.Access != GH_ParamAccess.list)
            {
                this.Access = GH_ParamAccess.list;
                this.OnObjectChanged(GH_ObjectEventType.Obsolete);
                this.ExpireSolution(true);
            }
        }

        private void Menu_TreeAccessClicked(object sender, EventArgs e)
        {
            if (this.Access != GH_ParamAccess.tree)
            {
                this.Access = GH_ParamAccess.tree;
                this.OnObjectChanged(GH_ObjectEventType.Obsolete);
                this.ExpireSolution(true);
            }
        }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            // Base items come first, so the unit submenu follows the standard parameter entries.
            base.AppendAdditionalMenuItems(menu);

            switch (Unit)
            {
                case UnitType.Length:
                    AddEnumMenuItems<LengthUnit>(menu, "Length Unit", selectedLengthUnit, unit => selectedLengthUnit = unit);
                    break;
                case UnitType.Force:
                    AddEnumMenuItems<ForceUnit>(menu, "Force Unit", selectedForceUnit, unit => selectedForceUnit = unit);
                    break;
                case UnitType.Moment:
                    AddEnumMenuItems<MomentUnit>(menu, "Moment Unit", selectedMomentUnit, unit => selectedMomentUnit = unit);
                    break;
                case UnitType.Stress:
                    AddEnumMenuItems<StressUnit>(menu, "Stress Unit", selectedStressUnit, unit => selectedStressUnit = unit);
                    break;
                case UnitType.Temperature:
                    AddEnumMenuItems<TemperatureUnit>(menu, "Temperature Unit", selectedTemperatureUnit, unit => selectedTemperatureUnit = unit);
                    break;
                case UnitType.Time:
                    AddEnumMenuItems<TimeUnit>(menu, "Time Unit", selectedTimeUnit, unit => selectedTimeUnit = unit);
                    break;
                case UnitType.Angle:
                    AddEnumMenuItems<AngleUnit>(menu, "Angle Unit", selectedAngleUnit, unit => selectedAngleUnit = unit);
                    break;
                // A unit type without a case here gets no unit submenu.
                default:
                    break;
            }
        }

        private void AddEnumMenuItems<TEnum>(ToolStripDropDown menu, string parentItemName, TEnum selectedUnit, Action<TEnum> setSelectedUnit) where TEnum : Enum
        {
            // The returned item is the submenu parent; unit choices go into its DropDownItems.
            var parentMenuItem = GH_DocumentObject.Menu_AppendItem(menu, parentItemName);

            if (parentMenuItem != null)
            {
                string[] array = Enum.GetNames(typeof(TEnum));
                foreach (string item in array)
                {
                    // The current choice is matched by name, so exactly the stored unit gets a
                    // check mark.
                    var isChecked = item == selectedUnit.ToString();
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(item)
                    {
                        Checked = isChecked
                    };
                    // Each iteration's item is captured by this handler, so a click parses the
                    // name it was built with.
                    menuItem.Click += (sender, e) => 
                    {
                        var newEvalClass = (TEnum)Enum.Parse(typeof(TEnum), item);
                        // selectedUnit is a copy, so only the setter lambda can update the field
                        // for this unit type.
                        setSelectedUnit(newEvalClass);
                        // Options marks the change without expiring the solution, so outputs are
                        // not recomputed here.
                        OnObjectChanged(GH_ObjectEventType.Options);
                    };

                    parentMenuItem.DropDownItems.Add(menuItem);
                }
            }
        }

        public override Guid ComponentGuid
        {
            // Saved documents find this parameter by this Guid, so it must not change.
            get { return new Guid("{94cf362d-6e2d-43d7-b0bb-ab730ecd34ab}"); }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // The selected units are saved by name alongside the base data.
            writer.SetString("SelectedLengthUnit", selectedLengthUnit.ToString());
            // All units are written whatever Unit is, keeping the other selections across save and
            // load.
            writer.SetString("SelectedForceUnit", selectedForceUnit.ToString());
            writer.SetString("SelectedMomentUnit", selectedMomentUnit.ToString());
            writer.SetString("SelectedStressUnit", selectedStressUnit.ToString());
            writer.SetString("SelectedTemperatureUnit", selectedTemperatureUnit.ToString());
            writer.SetString("SelectedTimeUnit", selectedTimeUnit.ToString());
            writer.SetString("SelectedAngleUnit", selectedAngleUnit.ToString());
            return base.Write(writer);
        }

        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Each unit is read under the same key Write used; a missing key keeps the current
            // value.
            selectedLengthUnit = ReadUnit(reader, "SelectedLengthUnit", selectedLengthUnit);
            selectedForceUnit = ReadUnit(reader, "SelectedForceUnit", selectedForceUnit);
            selectedMomentUnit = ReadUnit(reader, "SelectedMomentUnit", selectedMomentUnit);
            selectedStressUnit = ReadUnit(reader, "SelectedStressUnit", selectedStressUnit);
            selectedTemperatureUnit = ReadUnit(reader, "SelectedTemperatureUnit", selectedTemperatureUnit);
            selectedTimeUnit = ReadUnit(reader, "SelectedTimeUnit", selectedTimeUnit);
            selectedAngleUnit = ReadUnit(reader, "SelectedAngleUnit", selectedAngleUnit);
            return base.Read(reader);
        }

        /// <summary>
        /// The unit saved under itemName, or the current one when the document holds none.
        /// </summary>
        private static TEnum ReadUnit<TEnum>(GH_IO.Serialization.GH_IReader reader, string itemName, TEnum current) where TEnum : Enum
        {
            // Enum.Parse throws ArgumentException if a stored name is no longer a member of the
            // enum.
            return reader.ItemExists(itemName) ? (TEnum)Enum.Parse(typeof(TEnum), reader.GetString(itemName)) : current;
        }

        public void Dispose()
        {
            // Disposing only clears the parameter's data; the unit selections stay as they are.
            this.ClearData();
        }
    }
}
