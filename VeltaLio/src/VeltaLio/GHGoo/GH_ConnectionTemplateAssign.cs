/*
 * Wraps a connection template assignment, full or partial, so Grasshopper can pass it between
 * components, where Tools.ModifcationsFromGoo later tests its Value. Duplicate goes through the
 * copy constructor, which hands over the same Value object rather than a copy. Type name and
 * description both read "JointTemplateAssign".
 */
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using IdeaParametric.Connection;

namespace VeltaLio.GHGoo
{
    public class GH_ConnectionTemplateAssign : GH_Goo<IdeaTemplateAssign>
    {
        public GH_ConnectionTemplateAssign() : base()
        {
        }

        public GH_ConnectionTemplateAssign(IdeaTemplateAssign templateAssign) : base(templateAssign)
        {
        }

        /// <summary>
        /// The new wrapper holds the very same Value instance as the source.
        /// </summary>
        public GH_ConnectionTemplateAssign(GH_ConnectionTemplateAssign ghTemplateAssign) : base(ghTemplateAssign.Value)
        {
            
        }

        public override string ToString()
        {
            // Returns "Null" when Value is null.
            return Value == null ? "Null" : Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_ConnectionTemplateAssign(this);
        }

        public override bool IsValid
        {
            // Reports valid even when Value is null.
            get
            {
                return true;
            }
        }

        public override string TypeDescription
        {
            get
            {
                return "JointTemplateAssign";
            }
        }

        public override string TypeName
        {
            get
            {
                return "JointTemplateAssign";
            }
        }

        public override bool Read(GH_IReader reader)
        {
            
            return false;
        }

        public override bool Write(GH_IWriter writer)
        {
            return true;
        }

    }
}
