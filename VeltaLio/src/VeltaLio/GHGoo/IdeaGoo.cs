/*
 * Wraps the connection-model objects in Grasshopper goo so they can pass between components; each
 * constructor only forwards its value to the GH_Goo base. The part wrappers that implement
 * IGH_ConnectedPart can stand where a connected part is expected. Materials, pins, load effects
 * and code setups travel as plain names, and parameter sets as a name-to-value dictionary.
 */
using System.Collections.Generic;
using Grasshopper.Kernel.Types;
using PrideZa.IOM2Rhino.Interfaces;
using PrideZa.IOM2Rhino.RhinoObjects;
using PrideZa.IOM2Rhino.RhinoObjects.RhinoWeld;
using VeltaLio.GHGoo.Interfaces;

namespace VeltaLio.GHGoo
{
    /// <summary>
    /// Typed on RhinoPlate itself, so a negative volume plate, being a subclass, fits here too.
    /// </summary>
    public sealed class GH_IdeaPlate : GH_Goo<RhinoPlate>, IGH_ConnectedPart
    {
        public GH_IdeaPlate(RhinoPlate plate) : base(plate) { }
    }

    public sealed class GH_IdeaConnectedMember : GH_Goo<IConnectedPart>, IGH_ConnectedPart
    {
        public GH_IdeaConnectedMember(IConnectedPart member) : base(member) { }
    }

    /// <summary>
    /// Holds any ICuttingObject yet is marked IGH_ConnectedPart, so this goo is accepted as a
    /// connected part even when its value is not an IConnectedPart.
    /// </summary>
    public sealed class GH_IdeaStiffeningMember : GH_Goo<ICuttingObject>, IGH_ConnectedPart
    {
        public GH_IdeaStiffeningMember(ICuttingObject member) : base(member) { }
    }

    /// <summary>
    /// Unlike the three wrappers above, this one does not implement IGH_ConnectedPart, so it cannot
    /// be given where a connected part is expected.
    /// </summary>
    public sealed class GH_IdeaNegativeVolumeMember : GH_Goo<ICuttingObject>
    {
        public GH_IdeaNegativeVolumeMember(ICuttingObject member) : base(member) { }
    }

    /// <summary>A material, by the name the open model knows it under.</summary>
    public sealed class GH_IdeaMaterial : GH_Goo<string>
    {
        public GH_IdeaMaterial(string material) : base(material) { }
    }

    /// <summary>A pin, by the name of its assembly.</summary>
    public sealed class GH_IdeaPin : GH_Goo<string>
    {
        public GH_IdeaPin(string pin) : base(pin) { }
    }

    public sealed class GH_IdeaPinGrid : GH_Goo<RhinoPinGrid>
    {
        public GH_IdeaPinGrid(RhinoPinGrid pinGrid) : base(pinGrid) { }
    }

    public sealed class GH_IdeaCut : GH_Goo<RhinoCut>
    {
        public GH_IdeaCut(RhinoCut cut) : base(cut) { }
    }

    public sealed class GH_IdeaWeldProp : GH_Goo<RhinoWeldProperty>
    {
        public GH_IdeaWeldProp(RhinoWeldProperty weld) : base(weld) { }
    }

    /// <summary>Values of a connection's parameters, by parameter name.</summary>
    public sealed class GH_IdeaParameterSet : GH_Goo<Dictionary<string, double>>
    {
        public GH_IdeaParameterSet(Dictionary<string, double> parameters) : base(parameters) { }
    }

    /// <summary>A load effect, by name.</summary>
    public sealed class GH_IdeaLoadEffect : GH_Goo<string>
    {
        public GH_IdeaLoadEffect(string loadEffect) : base(loadEffect) { }
    }

    /// <summary>A code setup, by the name of its code.</summary>
    public sealed class GH_IdeaCodeSetup : GH_Goo<string>
    {
        public GH_IdeaCodeSetup(string code) : base(code) { }
    }
}
