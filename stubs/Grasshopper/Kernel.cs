// Stand-in for the Grasshopper SDK's kernel: document objects, components with their parameter managers, data access
// and runtime messages. It lets a program do Grasshopper's part: create a component (its parameters register), put
// values on its inputs, run it (ComputeData) and read its outputs and messages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Parameters;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess
    {
        item,
        list,
        tree
    }

    public enum GH_Exposure
    {
        hidden = -1,
        primary = 2,
        secondary = 4,
        tertiary = 8,
        quarternary = 16,
        quinary = 32,
        senary = 64,
        septenary = 128
    }

    public enum GH_RuntimeMessageLevel
    {
        Blank,
        Remark,
        Warning,
        Error
    }

    public enum GH_ObjectEventType
    {
        Obsolete,
        Options,
        NickName,
        Icon
    }

    public sealed class GH_Document
    {
        public string FilePath { get; set; }

        /// <summary>
        /// This only sets the object's Document. Unlike Grasshopper, the document keeps no list of
        /// its objects and raises no events.
        /// </summary>
        public void AddObject(GH_DocumentObject docObject, bool update) => docObject.Document = this;
    }

    public abstract class GH_DocumentObject
    {
        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
        }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; }
        public string SubCategory { get; }
        internal GH_Document Document { get; set; }

        /// <summary>Times the object was marked changed or expired, by kind.</summary>
        public List<GH_ObjectEventType> ObjectChanges { get; } = new List<GH_ObjectEventType>();
        public int Expirations { get; private set; }

        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        protected virtual Bitmap Icon => null;

        public GH_Document OnPingDocument() => Document;

        public void OnObjectChanged(GH_ObjectEventType eventType) => ObjectChanges.Add(eventType);

        /// <summary>
        /// This only counts the call. Grasshopper's ExpireSolution clears the object's data and,
        /// when recompute is true, starts a new solution.
        /// </summary>
        public virtual void ExpireSolution(bool recompute) => Expirations++;

        public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text)
        {
            var item = new ToolStripMenuItem(text);
            menu.Items.Add(item);
            return item;
        }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
        }
    }

    public abstract class GH_ActiveObject : GH_DocumentObject
    {
        private readonly List<(GH_RuntimeMessageLevel level, string text)> messages = new List<(GH_RuntimeMessageLevel, string)>();

        protected GH_ActiveObject(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
        }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => messages.Add((level, text));

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => messages.Where(m => m.level == level).Select(m => m.text).ToList();

        protected void ClearRuntimeMessages() => messages.Clear();
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool SetData(int index, object data);
    }

    public sealed class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public abstract class GH_Component : GH_ActiveObject
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            RegisterInputParams(new GH_InputParamManager(Params.Input));
            RegisterOutputParams(new GH_OutputParamManager(Params.Output));
        }

        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        /// <summary>Runs the component once on its inputs' data, as Grasshopper does: not at all while an input that
        /// is neither optional nor defaulted has no data.</summary>
        public void ComputeData()
        {
            // SolveInstance is called at most once here, with every input's data at hand.
            // Grasshopper instead calls it once per item or list combination across the inputs'
            // data trees.
            ClearRuntimeMessages();
            foreach (var output in Params.Output) output.ClearData();
            var missing = Params.Input.Where(p => !p.Optional && !p.Data.Any()).ToList();
            foreach (var input in missing)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Input parameter {input.NickName} failed to collect data");
            }

            if (missing.Count == 0) SolveInstance(new DataAccess(this));
        }

        private sealed class DataAccess : IGH_DataAccess
        {
            private readonly GH_Component component;

            public DataAccess(GH_Component component) => this.component = component;

            public bool GetData<T>(int index, ref T destination)
            {
                var item = component.Params.Input[index].Data.FirstOrDefault();
                // A failed conversion returns false without any message. Grasshopper's GetData
                // also adds an error naming the two types.
                if (item == null || !TryConvert(item, out T value)) return false;
                destination = value;
                return true;
            }

            public bool GetDataList<T>(int index, List<T> list)
            {
                var items = component.Params.Input[index].Data.ToList();
                foreach (var item in items)
                {
                    if (TryConvert(item, out T value)) list.Add(value);
                }

                return items.Count > 0;
            }

            public bool SetData(int index, object data)
            {
                var output = component.Params.Output[index];
                output.ClearData();
                output.AddVolatileData(data);
                return true;
            }

            /// <summary>The item itself, the value a goo wraps, or a number of another kind.</summary>
            private static bool TryConvert<T>(object item, out T value)
            {
                if (item is T direct)
                {
                    value = direct;
                    return true;
                }

                // Reading a Value property by reflection stands in for Grasshopper's casting
                // through the goo's CastTo and its converters. Only the three routes in this
                // method convert.
                var wrapped = item.GetType().GetProperty("Value")?.GetValue(item);
                if (wrapped is T unwrapped)
                {
                    value = unwrapped;
                    return true;
                }

                if (item is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
                {
                    value = (T)Convert.ChangeType(item, typeof(T));
                    return true;
                }

                value = default;
                return false;
            }
        }

        public sealed class GH_InputParamManager
        {
            private readonly List<IGH_Param> inputs;

            internal GH_InputParamManager(List<IGH_Param> inputs) => this.inputs = inputs;

            public IGH_Param this[int index] => inputs[index];

            private int Add(GH_Param param, string name, string nickname, string description, GH_ParamAccess access, object defaultValue)
            {
                param.Name = name;
                param.NickName = nickname;
                param.Description = description;
                param.Access = access;
                if (defaultValue != null) param.SetPersistentData(defaultValue);
                inputs.Add(param);
                return inputs.Count - 1;
            }

            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access)
                => Add(new Param_Curve(), name, nickname, description, access, null);

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double defaultValue)
                => Add(new Param_Number(), name, nickname, description, access, defaultValue);

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool defaultValue)
                => Add(new Param_Boolean(), name, nickname, description, access, defaultValue);

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
                => Add(new Param_GenericObject(), name, nickname, description, access, null);

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int defaultValue)
                => Add(new Param_Integer(), name, nickname, description, access, defaultValue);

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
                => Add(new Param_String(), name, nickname, description, access, null);

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string defaultValue)
                => Add(new Param_String(), name, nickname, description, access, defaultValue);

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access)
                => Add(new Param_Point(), name, nickname, description, access, null);
        }

        public sealed class GH_OutputParamManager
        {
            private readonly List<IGH_Param> outputs;

            internal GH_OutputParamManager(List<IGH_Param> outputs) => this.outputs = outputs;

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                outputs.Add(new Param_GenericObject { Name = name, NickName = nickname, Description = description, Access = access });
                return outputs.Count - 1;
            }

            public void Register_GenericParam(string name, string nickname, string description)
                => AddGenericParameter(name, nickname, description, GH_ParamAccess.item);
        }
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => null;
        public virtual Bitmap Icon => null;
        public virtual string Description => null;
        public virtual Guid Id => Guid.Empty;
        public virtual string AuthorName => null;
        public virtual string AuthorContact => null;
        public virtual string Version => null;
    }
}
