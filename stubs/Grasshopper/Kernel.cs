// Stand-in for the host (Grasshopper's component kernel), not the host: components register
// their parameters, a document solves them in wiring order, and data access hands inputs and
// outputs over with plain conversions. There is no canvas, undo or file format.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }

    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }

    public enum GH_Exposure { primary, secondary }

    public interface IGH_DocumentObject
    {
        IGH_Attributes Attributes { get; }
    }

    public interface IGH_Attributes
    {
        PointF Pivot { get; set; }
        RectangleF Bounds { get; }
        IGH_DocumentObject DocObject { get; }
    }

    public interface IGH_Param : IGH_DocumentObject
    {
        int SourceCount { get; }
        bool Optional { get; set; }
        IList<IGH_Param> Sources { get; }
        void AddSource(IGH_Param source);
        GH_Structure VolatileData { get; }
        void AddVolatileData(GH_Path path, int index, object data);
    }

    public interface IGH_Component : IGH_DocumentObject
    {
        GH_ComponentParamServer Params { get; }
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        void SetData(int index, object data);
        void SetDataList(int index, System.Collections.IEnumerable data);
        void SetDataTree(int index, IGH_DataTree tree);
    }

    /// <summary>A rectangle of a fixed size whose top left corner is the pivot.</summary>
    internal class GH_Attributes : IGH_Attributes
    {
        readonly SizeF size;

        internal GH_Attributes(IGH_DocumentObject owner, SizeF size)
        {
            DocObject = owner;
            this.size = size;
        }

        public PointF Pivot { get; set; }
        public RectangleF Bounds => new RectangleF(Pivot, size);
        public IGH_DocumentObject DocObject { get; }
    }

    internal class GH_Param : IGH_Param
    {
        readonly List<IGH_Param> sources = new List<IGH_Param>();
        readonly object defaultValue;

        internal GH_Param(GH_Component owner, int index, object defaultValue)
        {
            Owner = owner;
            this.defaultValue = defaultValue;
            Attributes = new GH_Attributes(this, new SizeF(20, 20)) { Pivot = new PointF(0, 20 * index) };
        }

        internal GH_Component Owner { get; }
        public IGH_Attributes Attributes { get; }
        public int SourceCount => sources.Count;
        /// <summary>
        /// Optional is stored but never read in this stub. In Grasshopper, a non-optional input
        /// that collects no data stops its component with a warning; here SolveInstance is still
        /// called.
        /// </summary>
        public bool Optional { get; set; }
        public IList<IGH_Param> Sources => sources.AsReadOnly();
        public GH_Structure VolatileData { get; } = new GH_Structure();

        public void AddSource(IGH_Param source)
        {
            sources.Add(source);
        }

        public void AddVolatileData(GH_Path path, int index, object data)
        {
            VolatileData.Append(path, data);
        }

        /// <summary>
        /// A wired input takes its sources' data in source order; an unwired one keeps what it was
        /// given, or else its registered default.
        /// </summary>
        internal void Collect()
        {
            if (sources.Count > 0)
            {
                VolatileData.ClearData();
                foreach (IGH_Param source in sources)
                {
                    foreach (GH_Path path in source.VolatileData.Paths)
                    {
                        foreach (object item in source.VolatileData.Branch(path))
                        {
                            VolatileData.Append(path, item);
                        }
                    }
                }
            }
            else if (!VolatileData.AllData(true).Any() && defaultValue != null)
            {
                VolatileData.Append(new GH_Path(0), defaultValue);
            }
        }
    }

    public class GH_ComponentParamServer
    {
        internal GH_ComponentParamServer()
        {
        }

        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public abstract class GH_Component : IGH_Component
    {
        readonly Dictionary<GH_RuntimeMessageLevel, List<string>> messages = new Dictionary<GH_RuntimeMessageLevel, List<string>>();
        internal GH_Document Document;
        internal bool Expired;

        /// <summary>
        /// The nickname and description are dropped in this stub, whereas Grasshopper keeps them as
        /// NickName and Description.
        /// </summary>
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            Category = category;
            SubCategory = subCategory;
            Params = new GH_ComponentParamServer();
            Attributes = new GH_Attributes(this, new SizeF(120, 60));
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public string Name { get; }
        public string Category { get; }
        public string SubCategory { get; }
        public GH_ComponentParamServer Params { get; }
        public IGH_Attributes Attributes { get; }

        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        protected virtual Bitmap Icon => null;
        public Bitmap Icon_24x24 => Icon;

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            if (!messages.ContainsKey(level))
            {
                messages[level] = new List<string>();
            }
            messages[level].Add(text);
        }

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            List<string> list;
            return messages.TryGetValue(level, out list) ? list.AsReadOnly() : new List<string>().AsReadOnly();
        }

        public GH_Document OnPingDocument()
        {
            return Document;
        }

        /// <summary>
        /// Marks this component and what it feeds for solving again: in another pass of the
        /// solution under way, or in the solution that a callback of ScheduleSolution runs before.
        /// </summary>
        public void ExpireSolution(bool recompute)
        {
            // The recompute argument is ignored, and only the flag is set for the next pass of
            // Solve to pick up. In Grasshopper, ExpireSolution(true) also starts a new solution.
            Expired = true;
        }

        internal void Solve()
        {
            foreach (GH_Param input in Params.Input)
            {
                input.Collect();
            }
            foreach (IGH_Param output in Params.Output)
            {
                output.VolatileData.ClearData();
            }
            messages.Clear();
            try
            {
                SolveInstance(new GH_DataAccess(this));
            }
            catch (Exception e)
            {
                // As the host does, an exception in a component is shown on it, not thrown on.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception: " + e.Message);
            }
        }

        public class GH_InputParamManager
        {
            readonly GH_Component owner;

            internal GH_InputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public IGH_Param this[int index] => owner.Params.Input[index];

            void Add(object defaultValue)
            {
                owner.Params.Input.Add(new GH_Param(owner, owner.Params.Input.Count, defaultValue));
            }

            /// <summary>
            /// Name, nickname, description and access are ignored by every Add method here: each
            /// input is the same untyped GH_Param. In Grasshopper, a typed parameter is made, and
            /// item access makes SolveInstance run once per item, whereas this stub runs it once
            /// per solution and GetData reads only the first item.
            /// </summary>
            public void AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add(null);
            }

            public void AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string defaultValue)
            {
                Add(defaultValue);
            }

            public void AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add(null);
            }

            public void AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add(null);
            }

            public void AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double defaultValue)
            {
                Add(defaultValue);
            }

            public void AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add(null);
            }

            public void AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool defaultValue)
            {
                Add(defaultValue);
            }

            public void AddPointParameter(string name, string nickname, string description, GH_ParamAccess access, Point3d defaultValue)
            {
                Add(defaultValue);
            }

            public void AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add(null);
            }
        }

        public class GH_OutputParamManager
        {
            readonly GH_Component owner;

            internal GH_OutputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            void Add()
            {
                owner.Params.Output.Add(new GH_Param(owner, owner.Params.Output.Count, null));
            }

            public void AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add();
            }

            public void AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add();
            }

            public void AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                Add();
            }
        }
    }

    internal class GH_DataAccess : IGH_DataAccess
    {
        readonly GH_Component component;

        internal GH_DataAccess(GH_Component component)
        {
            this.component = component;
        }

        /// <summary>
        /// The item itself when it already is a T, a goo's value, a Brep wrapped as goo, or a
        /// number, text or boolean converted; a failed conversion is reported as an error.
        /// </summary>
        bool Convert<T>(object item, out T value)
        {
            value = default(T);
            if (item == null)
            {
                return false;
            }
            GH_Brep goo = item as GH_Brep;
            if (goo != null && !(goo is T))
            {
                item = goo.Value;
            }
            Brep brep = item as Brep;
            if (brep != null && typeof(T) == typeof(IGH_GeometricGoo))
            {
                item = new GH_Brep(brep);
            }
            if (item is T)
            {
                value = (T)item;
                return true;
            }
            if (item is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                try
                {
                    value = (T)System.Convert.ChangeType(item, typeof(T), CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                }
            }
            component.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Data conversion failed from " + item.GetType().Name + " to " + typeof(T).Name);
            return false;
        }

        public bool GetData<T>(int index, ref T destination)
        {
            object first = component.Params.Input[index].VolatileData.AllData(false).FirstOrDefault();
            T value;
            if (!Convert(first, out value))
            {
                return false;
            }
            destination = value;
            return true;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            bool any = false;
            foreach (object item in component.Params.Input[index].VolatileData.AllData(true))
            {
                T value;
                if (Convert(item, out value))
                {
                    list.Add(value);
                    any = true;
                }
            }
            return any;
        }

        public void SetData(int index, object data)
        {
            component.Params.Output[index].VolatileData.Append(new GH_Path(0), data);
        }

        public void SetDataList(int index, System.Collections.IEnumerable data)
        {
            foreach (object item in data)
            {
                SetData(index, item);
            }
        }

        public void SetDataTree(int index, IGH_DataTree tree)
        {
            foreach (GH_Path path in tree.Paths)
            {
                foreach (object item in tree.Branch(path))
                {
                    component.Params.Output[index].VolatileData.Append(path, item);
                }
            }
        }
    }

    public class GH_Document
    {
        const int MaxPasses = 10;
        readonly List<IGH_DocumentObject> objects = new List<IGH_DocumentObject>();
        readonly List<GH_ScheduleDelegate> scheduled = new List<GH_ScheduleDelegate>();

        public delegate void GH_ScheduleDelegate(GH_Document doc);

        /// <summary>
        /// Once the solution under way has ended, calls the callback and solves what it expired;
        /// there is no clock, so the delay is not waited.
        /// </summary>
        public void ScheduleSolution(int delay, GH_ScheduleDelegate callback)
        {
            scheduled.Add(callback);
        }

        public bool AddObject(IGH_DocumentObject obj, bool update)
        {
            return AddObject(obj, update, objects.Count);
        }

        public bool AddObject(IGH_DocumentObject obj, bool update, int index)
        {
            if (objects.Contains(obj))
            {
                return false;
            }
            objects.Insert(Math.Max(0, Math.Min(index, objects.Count)), obj);
            GH_Component component = obj as GH_Component;
            if (component != null)
            {
                component.Document = this;
            }
            Special.GH_ValueList list = obj as Special.GH_ValueList;
            if (list != null && list.Attributes == null)
            {
                list.CreateAttributes();
            }
            return true;
        }

        /// <summary>
        /// Solves every component after the owners of its sources; components that expired their
        /// solution, and all they feed, are solved again in a following pass. Then the scheduled
        /// callbacks run, each followed by a solution of what is expired.
        /// </summary>
        public void NewSolution(bool expireAllObjects)
        {
            // The argument is ignored, and every component is expired each time. So
            // NewSolution(false) solves all of them, whereas in Grasshopper false solves only the
            // objects already expired.
            foreach (GH_Component component in objects.OfType<GH_Component>())
            {
                component.Expired = true;
            }
            Solve();
            for (int run = 0; run < MaxPasses && scheduled.Count > 0; run++)
            {
                List<GH_ScheduleDelegate> callbacks = scheduled.ToList();
                scheduled.Clear();
                callbacks.ForEach(callback => callback(this));
                Solve();
            }
        }

        void Solve()
        {
            for (int pass = 0; pass < MaxPasses; pass++)
            {
                List<GH_Component> order = Order();
                var pending = new HashSet<GH_Component>(order.Where(c => c.Expired));
                foreach (GH_Component component in order)
                {
                    if (Upstream(component).Any(pending.Contains))
                    {
                        pending.Add(component);
                    }
                }
                if (pending.Count == 0)
                {
                    return;
                }
                foreach (GH_Component component in order)
                {
                    component.Expired = false;
                }
                foreach (GH_Component component in order.Where(pending.Contains))
                {
                    component.Solve();
                }
            }
        }

        static IEnumerable<GH_Component> Upstream(GH_Component component)
        {
            return component.Params.Input.SelectMany(input => input.Sources).OfType<GH_Param>().Select(source => source.Owner);
        }

        List<GH_Component> Order()
        {
            var order = new List<GH_Component>();
            var visited = new HashSet<GH_Component>();
            foreach (GH_Component component in objects.OfType<GH_Component>())
            {
                Visit(component, visited, order);
            }
            return order;
        }

        void Visit(GH_Component component, HashSet<GH_Component> visited, List<GH_Component> order)
        {
            if (!visited.Add(component))
            {
                return;
            }
            foreach (GH_Component owner in Upstream(component))
            {
                Visit(owner, visited, order);
            }
            if (objects.Contains(component))
            {
                order.Add(component);
            }
        }
    }
}
