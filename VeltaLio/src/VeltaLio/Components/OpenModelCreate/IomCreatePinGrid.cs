/*
 * Gathers pin positions, an optional plate or plane, a pin, connected parts, a replaceable flag, a
 * pin length and a name, and hands them by named arguments to RhinoPinGrid, whose result is
 * wrapped as a GH_IdeaPinGrid output. The connected parts list is filled in two stages: a plate on
 * the plane input goes in first, then the plates and connected members from Parts Connected follow
 * in their input order. The projection plane is taken from that plate or from a plane, and
 * otherwise stays Plane.Unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using PrideZa.IOM2Rhino.Interfaces;
using PrideZa.IOM2Rhino.RhinoObjects;


using VeltaLio.GHGoo;
using VeltaLio.GHGoo.Interfaces;

namespace VeltaLio.Components.OpenModelCreate
{
    /// <summary>
    /// Grasshopper component that builds a pin grid from pin positions, a pin, the connected parts
    /// and an optional plate or plane.
    /// </summary>
    public class IomCreatePinGrid : GH_Component
    {
        public IomCreatePinGrid()
          : base("Create Pin Grid (IOM)", "PinGrid", "Create an IOM Pin Grid Data which can be Applied to an IOM Connection Data", "IDEA StatiCa", "  Open Model Create")
        {

        }

        public override GH_Exposure Exposure
        {
            // Quinary places this component in the same toolbar group as the other Open Model
            // Create components in this project.
            get { return GH_Exposure.quinary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Positions", "P", "List of Pin Positions in 3D Space", GH_ParamAccess.list);
            // A plate given here is both the projection plane and the first connected part, so it
            // should not also be listed under Parts Connected.
            pManager.AddGenericParameter("Plate or Plane", "Pl", "Optional Primary Connection Plate or Plane to Project Positions onto. If no plate or plane is provided the plane will be detected from input Points. If plate is provided, it is automatically added to the connected parts list.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Pin", "P", "Pin to be assigned to Pin Grid", GH_ParamAccess.item);
            pManager.AddGenericParameter("Parts Connected", "C", "", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Is Replaceable", "R", "Is Replaceable", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Length", "L", "Pin Length", GH_ParamAccess.item, 0.05);
            pManager.AddTextParameter("Name", "N", "Name of Pin Grid", GH_ParamAccess.item, "");
            // Only the plate or plane input is marked optional; every other input is either
            // required or has a default.
            pManager[1].Optional = true;

        }



        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Pin Grid", "D", "Open Model Pin Grid to be added to Connection Data.", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo plateprim = null;
            bool isReplaceble = false;
            GH_IdeaPin pin = null;

            List<Point3d> Positions = new List<Point3d>();
            List<IConnectedPart> parts = new List<IConnectedPart>();
            // Matches the 0.05 default registered for the Length input, so both paths give the
            // same length.
            double length = 0.05;


            DA.GetDataList(0, Positions);

            // Plane.Unset is the marker for no explicit plane, and it reaches RhinoPinGrid
            // unchanged when no plate or plane is resolved.
            Plane PrimPart = Plane.Unset;

            // When the plane input is empty, PrimPart stays Plane.Unset and no check on the number
            // of positions runs.
            if (DA.GetData(1, ref plateprim))
            {
                // A plate both sets the plane and is added to parts before the loop over input 3,
                // so it is always the first connected part.
                if (plateprim as GH_IdeaPlate is GH_IdeaPlate plate1)
                {
                    PrimPart = new Plane(plate1.Value.BasePlane);
                    parts.Add(plate1.Value);
                }
                else if (plateprim as GH_Plane is GH_Plane plane)
                {
                    PrimPart = new Plane(plane.Value);
                }
                else if (Positions.Count > 2)
                {
                    PrimPart = Plane.Unset;
                }
                else
                {
                    // This branch only reports an error and does not return, so the grid is still
                    // built with an Unset plane, for example with two positions and a point on the
                    // plane input.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Please provide PLATE or PLANE or more than 2 Positions");
                }
            }

            DA.GetData(2, ref pin);

            List<IGH_ConnectedPart> special_parts_list = new List<IGH_ConnectedPart>();
            // Items are collected as IGH_ConnectedPart, but the loop below accepts only plates and
            // connected members.
            DA.GetDataList(3, special_parts_list);

            DA.GetData(4, ref isReplaceble);

            foreach (var item in special_parts_list)
            {
                if (item as GH_IdeaPlate is GH_IdeaPlate plate)
                {
                    parts.Add(plate.Value);
                }
                else if (item as GH_IdeaConnectedMember is GH_IdeaConnectedMember member)
                {
                    parts.Add(member.Value);
                }
                else
                {
                    // One unsupported part aborts the whole grid with no output.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Provide Plate or Connected Member for Part 1");
                    return;
                }
            }

            DA.GetData(5, ref length);

            string name = "";
            DA.GetData(6, ref name);

            // pin.Value is read without a check, so an empty Pin input ends in a null dereference
            // rather than a runtime message.
            RhinoPinGrid PinGrid = new RhinoPinGrid(ConnectionPoint: null, PrimaryConnectedPlatePlane: PrimPart, IsReplaceable: isReplaceble, Pin: pin.Value, Positions: Positions, ConnectedParts: parts, PinLength: length, name: name);

            // The single output carries one pin grid per solve.
            DA.SetData(0, new GH_IdeaPinGrid(PinGrid));

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.bolt_grid_add;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper matches saved definitions to this component by this Guid, so changing it
            // would stop existing files from finding it.
            get { return new Guid("{C892894E-2A64-4692-9F1B-2689B1976A9E}"); }
        }
    }
}
