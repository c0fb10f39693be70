// Stand-in for Grasshopper's goo: the wrappers data travels in between components.
using GH_IO.Serialization;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool IsValid { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        IGH_Goo Duplicate();
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected GH_Goo()
        {
        }

        protected GH_Goo(T value) => Value = value;

        public T Value { get; set; }

        public virtual bool IsValid => Value != null;
        public virtual string TypeName => typeof(T).Name;
        public virtual string TypeDescription => typeof(T).Name;

        /// <summary>
        /// This makes a shallow copy. In Grasshopper, Duplicate is abstract, so each goo type
        /// implements its own.
        /// </summary>
        public virtual IGH_Goo Duplicate() => (IGH_Goo)MemberwiseClone();

        public override string ToString() => Value?.ToString() ?? "Null";

        public virtual bool Write(GH_IWriter writer) => true;

        public virtual bool Read(GH_IReader reader) => true;
    }

    public sealed class GH_Plane : GH_Goo<Plane>
    {
        public GH_Plane(Plane plane) : base(plane)
        {
        }
    }
}
