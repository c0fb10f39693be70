// Stand-in for Grasshopper's parameters: a parameter holds the data put on it, else its default.
using System;
using System.Collections.Generic;
using System.Linq;
using GH_IO.Serialization;

namespace Grasshopper.Kernel
{
    public interface IGH_Param
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }

        /// <summary>The data put on the parameter, or its default when none was.</summary>
        IEnumerable<object> Data { get; }

        IList<object> VolatileData { get; }

        void AddVolatileData(object data);

        void ClearData();
    }

    public abstract class GH_Param : GH_ActiveObject, IGH_Param
    {
        private readonly List<object> volatileData = new List<object>();
        private object persistentData;

        protected GH_Param() : base("", "", "", "Params", "Primitive")
        {
        }

        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public IList<object> VolatileData => volatileData;
        public IEnumerable<object> Data => volatileData.Count > 0 ? volatileData : persistentData == null ? Enumerable.Empty<object>() : new[] { persistentData };

        public void SetPersistentData(object data) => persistentData = data;

        public void AddVolatileData(object data) => volatileData.Add(data);

        public void ClearData() => volatileData.Clear();

        /// <summary>
        /// These write and read nothing; Grasshopper's parameters save and restore their persistent
        /// data here.
        /// </summary>
        public virtual bool Write(GH_IWriter writer) => true;

        public virtual bool Read(GH_IReader reader) => true;
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Number : GH_Param
    {
        public override Guid ComponentGuid => new Guid("{3581f42a-9592-4549-bd6b-1c0fc39d067b}");
    }

    public sealed class Param_Integer : GH_Param
    {
        public Dictionary<string, int> NamedValues { get; } = new Dictionary<string, int>();

        public override Guid ComponentGuid => new Guid("{2e3ab970-8545-46bb-836c-1c11e5610bce}");

        public void AddNamedValue(string name, int value) => NamedValues[name] = value;
    }

    public sealed class Param_Boolean : GH_Param
    {
        public override Guid ComponentGuid => new Guid("{cb95db89-6165-43b6-9c41-5702bc5bf137}");
    }

    public sealed class Param_Curve : GH_Param
    {
        public override Guid ComponentGuid => new Guid("{d5967b9f-e8ee-436b-a8ad-29fdcecf32d5}");
    }

    public sealed class Param_GenericObject : GH_Param
    {
        public override Guid ComponentGuid => new Guid("{8ec86459-bf01-4409-baee-174d0d2b13d0}");
    }

    public sealed class Param_String : GH_Param
    {
        public override Guid ComponentGuid => new Guid("{3ede854e-c753-40eb-84cb-b48008f14fd4}");
    }

    public sealed class Param_Point : GH_Param
    {
        public override Guid ComponentGuid => new Guid("{fbac3e32-f100-4292-8692-77240a42fd1a}");
    }
}

namespace GH_IO.Serialization
{
    /// <summary>Where a document object writes its state as named items, and reads them back.</summary>
    public interface GH_IWriter
    {
        void SetString(string itemName, string itemValue);
    }

    public interface GH_IReader
    {
        bool ItemExists(string itemName);

        string GetString(string itemName);
    }
}
