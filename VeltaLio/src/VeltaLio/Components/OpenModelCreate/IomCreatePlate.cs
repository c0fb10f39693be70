/*
 * A Grasshopper component that builds a RhinoPlate from a planar perimeter curve, optional opening
 * curves, a thickness, a material, a perimeter position setting and a name. It outputs the plate
 * wrapped in a GH_IdeaPlate. The perimeter is turned into a PolyCurve in one of three ways
 * depending on its curve type, and its plane is taken from that PolyCurve. Openings are likewise
 * turned into PolyCurves. When Is Negative is true, the plate is rewrapped as a
 * RhinoNegativeVolumePlate. Without a perimeter the component outputs nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Geometry.Collections;

using PrideZa.IOM2Rhino.Interfaces;
using PrideZa.IOM2Rhino.RhinoObjects;
using PrideZa.Grasshopper;
using VeltaLio.GHGoo;

namespace VeltaLio.Components.OpenModelCreate
{
    public class IomCreatePlate : GH_Component
    {
        public IomCreatePlate()
          : base("Create Plate (IOM)", "Plate", "Create an IOM Plate Data which can be Applied to an IOM Connection Data", "IDEA StatiCa", "  Open Model Create")
        {

        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Perimeter", "J", "List of Plates in the Connection", GH_ParamAccess.item);
            pManager.AddCurveParameter("Openings", "O", "List of Openings in the Plate (NOT INCLUDING BOLT OPENINGS)", GH_ParamAccess.list);
            pManager.AddNumberParameter("Thickness", "T", "Thickness of Plate", GH_ParamAccess.item, 0.010);
            pManager.AddBooleanParameter("Is Negative", "N", "Toggle to Create a Negative Volume Plate", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Material", "M", "Material to be used by Plate. (Material Should Be avaliable in IOM Model!)", GH_ParamAccess.item);

            string[] names;
            int[] enums;
            // The position integer is later cast to RhinoPlate.PerimeterInputPosition; it defaults
            // to Inside.
            pManager.AddIntegerParameter("Position", "Pos", Tools.ListEnums(typeof(RhinoPlate.PerimeterInputPosition), out names, out enums), GH_ParamAccess.item, (int)RhinoPlate.PerimeterInputPosition.Inside);
            pManager[5].AddNamedValuesFromEnum(names, enums);

            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);

            // Openings and Name are optional; with no openings the plate gets an empty opening
            // list.
            pManager[1].Optional = pManager[6].Optional = true;

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Plate", "P", "Open Model Plate Data to be added to Connection Data.", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Curve OuterCurve = null;
            PolyCurve OutPolycurve = null;

            List<Curve> InnerCurves = new List<Curve>();
            List<PolyCurve> InnerPolycurves = new List<PolyCurve>();

            // The whole build runs only when a perimeter was supplied; otherwise SolveInstance
            // exits with no output and no message.
            bool result = DA.GetData(0, ref OuterCurve);

            if (result)
            {
                DA.GetDataList(1, InnerCurves);

                // If TryGetPlane fails, basePlane keeps Plane.Unset; the error message is added
                // but the plate is still built with that plane.
                Plane basePlane = Plane.Unset;

                if (OuterCurve is PolyCurve _OutPolycurve)
                {
                    OutPolycurve = _OutPolycurve;
                    if (OutPolycurve.TryGetPlane(out basePlane) == false)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Perimeter Curve is Not Planar. Ensure Curves are Planar");
                    }
                }
                else if (OuterCurve is PolylineCurve polylinecurve)
                {
                    // A polyline with n points gives n-1 LineCurve segments; for example, a closed
                    // rectangle stored as 5 points, with the last repeating the first, becomes 4
                    // lines.
                    OutPolycurve = new PolyCurve();
                    for (int i = 0; i < polylinecurve.PointCount - 1; i++)
                    {
                        var line = new LineCurve(polylinecurve.Point(i), polylinecurve.Point(i + 1));
                        OutPolycurve.Append(line);
                    }
                    // Only this branch passes an explicit plane-fit tolerance of 1e-3.
                    if (OutPolycurve.TryGetPlane(out basePlane, tolerance: 1e-3) == false)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Perimeter Curve is Not Planar. Ensure Curves are Planar");
                    }
                }
                else
                {
                    // Other curve types are approximated by arcs and lines, using a tolerance of
                    // 0.1, an angle tolerance of 0.1 radians, and segment lengths between 0.025
                    // and 1.0, all in model units.
                    OutPolycurve = OuterCurve.ToArcsAndLines(0.1, 0.1, 0.025, 1.0);
                    if (OutPolycurve.TryGetPlane(out basePlane) == false)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Perimeter Curve is Not Planar. Ensure Curves are Planar");
                    }
                }

                foreach (var item in InnerCurves)
                {
                    // Openings that are already PolyCurves are kept unchanged, and the others are
                    // approximated with the same settings as the perimeter.
                    if (item is PolyCurve)
                    {
                        InnerPolycurves.Add((PolyCurve)item);
                    }
                    else
                    {
                        InnerPolycurves.Add(item.ToArcsAndLines(0.1, 0.1, 0.025, 1.0));
                    }

                    // Planarity is checked on the input curve, not on its conversion, and a
                    // non-planar opening is still added after the error message.
                    if (item.IsPlanar() == false)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Curve is Not Planar. Ensure Curves are Planar");
                    }
                }

                // These defaults apply when an input yields no data; the thickness matches the
                // registered default of 0.010.
                double Thickness = 0.010;
                string name = "";
                bool isneg = false;
                GH_IdeaMaterial material = null;
                int n = 0;

                DA.GetData(2, ref Thickness);
                DA.GetData(3, ref isneg);
                DA.GetData(4, ref material);
                DA.GetData(5, ref n);

                DA.GetData(6, ref name);

                // The plate takes the converted perimeter, the openings and the plane derived
                // above, along with the enum cast from n.
                RhinoPlate plate = new RhinoPlate(OutPolycurve, InnerPolycurves, basePlane, (RhinoPlate.PerimeterInputPosition)n, Thickness, material.Value, "", name);

                if (isneg)
                {
                    // The negative-volume plate is built from the finished plate and replaces it,
                    // so both kinds reach the output through the same GH_IdeaPlate wrapper.
                    plate = new RhinoNegativeVolumePlate(plate);
                }

                DA.SetData(0, new GH_IdeaPlate(plate));
            }

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return VeltaLio.Properties.Resources.plate_add;
            }
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions and must not change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{1aeabd0c-b24c-4b1b-a1f4-1d54b007b923}"); }
        }
    }
}
