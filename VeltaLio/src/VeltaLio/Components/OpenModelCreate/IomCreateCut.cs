/*
 * Two Grasshopper components that each build a RhinoCut from a modified part, a cutting part and
 * the cut settings, and output it wrapped in a GH_IdeaCut. In SolveInstance, each input goo is
 * unwrapped by trying the accepted wrapper types in turn, so any other input stops the solve with
 * an error. The enum inputs arrive as integers and are cast to CutMethod, CutOrientation and
 * CutPart. EnableWeld is set only when a weld property is supplied. IomCreateCut_OBSOLETE
 * registers the same inputs minus Extend Member and Name, so its input indices after the first
 * three are one lower, and it passes fixed values for those two settings.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using PrideZa.IOM2Rhino.RhinoObjects;
using PrideZa.Grasshopper;
using static VeltaLio.Properties.Resources;
using PrideZa.IOM2Rhino.RhinoObjects.RhinoWeld;

using VeltaLio.GHGoo;

namespace VeltaLio.Components.OpenModelCreate
{
    public class IomCreateCut : GH_Component
    {
        public IomCreateCut()
          : base("Create Cut (IOM)", "Cut", "Create a Cut between a Connection Parts", "IDEA StatiCa", "  Open Model Create")
        {

        }

        /// <summary>
        /// Quinary exposure places the component in the fifth group of its panel section.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Modified Object", "M", "Member or Plate to be Modified by the Cut.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Cutting Object", "C", "Member or Plate which is used to base cutting of Member", GH_ParamAccess.item);

            // These two arrays are reused for every enum input, so each AddNamedValuesFromEnum
            // call must come straight after the ListEnums call for its own enum type.
            string[] names;
            int[] enums;
            pManager.AddIntegerParameter("Cut Method", "M", Tools.ListEnums(typeof(CutMethod), out names, out enums), GH_ParamAccess.item, (int)CutMethod.Contour);
            // Parameter indices follow registration order, so adding or moving an input shifts
            // this index, the later ones, and every GetData index in SolveInstance.
            pManager[2].AddNamedValuesFromEnum(names, enums);

            
            pManager.AddBooleanParameter("Extend Member", "E", "Add an extend functionn working with the cut", GH_ParamAccess.item, false);

            pManager.AddIntegerParameter("Cut Orientation", "O", Tools.ListEnums(typeof(CutOrientation), out names, out enums), GH_ParamAccess.item, (int)CutOrientation.NoDirection);
            pManager[4].AddNamedValuesFromEnum(names, enums);

            pManager.AddIntegerParameter("Cut Part", "P", Tools.ListEnums(typeof(CutPart), out names, out enums), GH_ParamAccess.item, (int)CutPart.KeepPart1);
            pManager[5].AddNamedValuesFromEnum(names, enums);

            pManager.AddNumberParameter("Offset", "O", "Cut Offset", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Weld Prop", "P", " Optional Weld Property to be applied to Weld", GH_ParamAccess.item);

            pManager.AddTextParameter("Name", "N", "Name of Cut", GH_ParamAccess.item, "");

            // Only the weld property at index 7 is optional; the other inputs either must be
            // connected or fall back to their registered defaults, such as the empty Name.
            pManager[7].Optional = true;

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.Register_GenericParam("Cut", "C", "Member or Plate Cut To Be provided into Connection Component");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo modObj = null;
            IGH_Goo cutObj = null;

            PrideZa.IOM2Rhino.Interfaces.ICuttingObject modObj_ = null;
            PrideZa.IOM2Rhino.Interfaces.ICuttingObject cutObj_ = null;

            bool enableWeld = false;

            // The return values are ignored; a missing item leaves the variable null, and a null
            // matches no type test below, so it ends in the error branch.
            DA.GetData(0, ref modObj);
            DA.GetData(1, ref cutObj);

            //Modified Object

            if (modObj as GH_IdeaPlate is GH_IdeaPlate modPlate)
            {
                // The modified object may be a plate, connected member or stiffening member;
                // negative-volume members are accepted only as the cutting object.
                modObj_ = modPlate.Value;
            }
            else if (modObj as GH_IdeaConnectedMember is GH_IdeaConnectedMember modCM)
            {
                modObj_ = modCM.Value;
            }
            else if (modObj as GH_IdeaStiffeningMember is GH_IdeaStiffeningMember modSM)
            {
                modObj_ = modSM.Value;
            }
            else
            {
                // Returning after the error leaves the output empty for this solve.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Plate or Connected Member");
                return;
            }

            //Cutting Object

            if (cutObj as GH_IdeaPlate is GH_IdeaPlate cutPlate)
            {
                cutObj_ = cutPlate.Value;
            }
            else if (cutObj as GH_IdeaConnectedMember is GH_IdeaConnectedMember cutCM)
            {
                cutObj_ = cutCM.Value;
            }
            else if (cutObj as GH_IdeaStiffeningMember is GH_IdeaStiffeningMember cutSM)
            {
                cutObj_ = cutSM.Value;
            }
            else if (cutObj as GH_IdeaNegativeVolumeMember is GH_IdeaNegativeVolumeMember cutNVM)
            {
                // Only the cutting object has this fourth branch, so a negative-volume member can
                // cut another part but cannot be the part being cut.
                cutObj_ = cutNVM.Value;
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Plate or Connected Member");
                return;
            }

            //Rest

            int m = 0;
            DA.GetData(2, ref m);
            // The integer is cast straight to the enum, so the chosen named value maps to the enum
            // member with that underlying number; with nothing connected the default
            // (int)CutMethod.Contour gives CutMethod.Contour.
            CutMethod method = (CutMethod)m;

            bool extendMember = false;
            DA.GetData(3, ref extendMember);

            int io = 0;
            DA.GetData(4, ref io);
            CutOrientation orientation = (CutOrientation)io;

            int ip = 0;
            DA.GetData(5, ref ip);
            CutPart part = (CutPart)ip;

            double iO = 0;
            DA.GetData(6, ref iO);

            GH_IdeaWeldProp prop = null;
            RhinoWeldProperty properties = null;
            // GetData returns false when the optional input is empty, leaving EnableWeld false and
            // Prop null; connecting any weld property switches welding on.
            if (DA.GetData(7, ref prop))
            {
                enableWeld = true;
                properties = prop.Value;
            }

            string name = "";
            DA.GetData(8, ref name);

            // Named arguments keep each value tied to its RhinoCut parameter; note that CutObject
            // comes from input 1 and ModifiedObject from input 0.
            RhinoCut cut = new RhinoCut(CutObject: cutObj_, ModifiedObject: modObj_, Method: method, ExtendMember: extendMember, Orientation: orientation, Part: part, Offset: iO, EnableWeld: enableWeld, Prop: properties, Name: name);

            DA.SetData(0, new GH_IdeaCut(cut));
        }

        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so changing it
        /// stops existing files from resolving to this class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{48f3fdea-ea18-4bfe-b04f-56b44e62aee6}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.cut_add;
            }
        }
    }

    /// <summary>
    /// Hidden exposure keeps this variant off the toolbar, while its own GUID still lets saved
    /// definitions that use it load and run.
    /// </summary>
    public class IomCreateCut_OBSOLETE : GH_Component
    {
        public IomCreateCut_OBSOLETE()
          : base("Create Cut (IOM)", "Cut", "Create a Cut between a Connection Parts", "IDEA StatiCa", "  Open Model Create")
        {

        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        /// <summary>
        /// Seven inputs are registered here instead of nine: Extend Member and Name are absent, so
        /// Orientation, Part, Offset and Weld Prop sit at indices 3 to 6.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Modified Object", "M", "Member or Plate to be Modified by the Cut.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Cutting Object", "C", "Member or Plate which is used to base cutting of Member", GH_ParamAccess.item);

            string[] names;
            int[] enums;
            pManager.AddIntegerParameter("Cut Method", "M", Tools.ListEnums(typeof(CutMethod), out names, out enums), GH_ParamAccess.item, (int)CutMethod.Contour);
            pManager[2].AddNamedValuesFromEnum(names, enums);

            pManager.AddIntegerParameter("Cut Orientation", "O", Tools.ListEnums(typeof(CutOrientation), out names, out enums), GH_ParamAccess.item, (int)CutOrientation.NoDirection);
            pManager[3].AddNamedValuesFromEnum(names, enums);

            pManager.AddIntegerParameter("Cut Part", "P", Tools.ListEnums(typeof(CutPart), out names, out enums), GH_ParamAccess.item, (int)CutPart.KeepPart1);
            pManager[4].AddNamedValuesFromEnum(names, enums);


            pManager.AddNumberParameter("Offset", "O", "Cut Offset", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Weld Prop", "P", " Optional Weld Property to be applied to Weld", GH_ParamAccess.item);

            // Index 6 is the weld property in this layout, matching the GetData(6) call below.
            pManager[6].Optional = true;

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.Register_GenericParam("Cut", "C", "Member or Plate Cut To Be provided into Connection Component");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo modObj = null;
            IGH_Goo cutObj = null;

            PrideZa.IOM2Rhino.Interfaces.ICuttingObject modObj_ = null;
            PrideZa.IOM2Rhino.Interfaces.ICuttingObject cutObj_ = null;

            bool enableWeld = false;

            DA.GetData(0, ref modObj);
            DA.GetData(1, ref cutObj);

            //Modified Object

            if (modObj as GH_IdeaPlate is GH_IdeaPlate modPlate)
            {
                modObj_ = modPlate.Value;
            }
            else if (modObj as GH_IdeaConnectedMember is GH_IdeaConnectedMember modCM)
            {
                modObj_ = modCM.Value;
            }
            else if (modObj as GH_IdeaStiffeningMember is GH_IdeaStiffeningMember modSM)
            {
                modObj_ = modSM.Value;
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Plate or Connected Member");
                return;
            }

            //Cutting Object

            if (cutObj as GH_IdeaPlate is GH_IdeaPlate cutPlate)
            {
                cutObj_ = cutPlate.Value;
            }
            else if (cutObj as GH_IdeaConnectedMember is GH_IdeaConnectedMember cutCM)
            {
                cutObj_ = cutCM.Value;
            }
            else if (cutObj as GH_IdeaStiffeningMember is GH_IdeaStiffeningMember cutSM)
            {
                cutObj_ = cutSM.Value;
            }
            else if (cutObj as GH_IdeaNegativeVolumeMember is GH_IdeaNegativeVolumeMember cutNVM)
            {
                cutObj_ = cutNVM.Value;
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Plate or Connected Member");
                return;
            }

            //Rest

            int m = 0;
            // Read indices here follow this class's own registration order, not that of
            // IomCreateCut.
            DA.GetData(2, ref m);
            CutMethod method = (CutMethod)m;

            int io = 0;
            DA.GetData(3, ref io);
            CutOrientation orientation = (CutOrientation)io;

            int ip = 0;
            DA.GetData(4, ref ip);
            CutPart part = (CutPart)ip;

            double iO = 0;
            DA.GetData(5, ref iO);

            GH_IdeaWeldProp prop = null;
            RhinoWeldProperty properties = null;
            if (DA.GetData(6, ref prop))
            {
                enableWeld = true;
                properties = prop.Value;
            }

            // ExtendMember is always false and Name always empty, because this variant has no
            // inputs for them.
            RhinoCut cut = new RhinoCut(CutObject: cutObj_, ModifiedObject: modObj_, Method: method, ExtendMember: false, Orientation: orientation, Part: part, Offset: iO, EnableWeld: enableWeld, Prop:properties, Name: "");

            DA.SetData(0, new GH_IdeaCut(cut));

        }

        /// <summary>
        /// This GUID must stay different from IomCreateCut's so that both components can coexist
        /// and each loads as its own class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{3369418f-ef5b-4234-b726-427eb165cb80}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.cut_add;
            }
        }
    }
}
