// Stand-in for the host (Grasshopper's value list), not the host: a document object whose data is
// the value of its selected item.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Grasshopper.Kernel.Data;

namespace Grasshopper.Kernel.Special
{
    public class GH_ValueListItem
    {
        readonly string expression;

        public GH_ValueListItem(string name, string expression)
        {
            this.expression = expression;
        }

        /// <summary>A quoted expression yields the text inside the quotes, a number its value.</summary>
        internal object Value
        {
            get
            {
                // Only quoted text and plain numbers are handled here. Grasshopper evaluates the
                // expression, so an expression like 2*3 gives 6 there but stays the text "2*3" in
                // this stub.
                if (expression.Length >= 2 && expression.StartsWith("\"") && expression.EndsWith("\""))
                {
                    return expression.Substring(1, expression.Length - 2);
                }
                double number;
                if (double.TryParse(expression, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return number;
                }
                return expression;
            }
        }
    }

    public class GH_ValueList : IGH_Param
    {
        int selected;

        public List<GH_ValueListItem> ListItems { get; } = new List<GH_ValueListItem>();

        public IGH_Attributes Attributes { get; private set; }

        public void CreateAttributes()
        {
            Attributes = new GH_Attributes(this, new SizeF(100, 20));
        }

        public void SelectItem(int index)
        {
            selected = index;
        }

        public int SourceCount => 0;
        public bool Optional { get; set; }

        public IList<IGH_Param> Sources => new List<IGH_Param>().AsReadOnly();

        public void AddSource(IGH_Param source)
        {
            throw new InvalidOperationException("A value list takes no sources.");
        }

        public GH_Structure VolatileData
        {
            get
            {
                var data = new GH_Structure();
                if (selected >= 0 && selected < ListItems.Count)
                {
                    data.Append(new GH_Path(0), ListItems[selected].Value);
                }
                return data;
            }
        }

        public void AddVolatileData(GH_Path path, int index, object data)
        {
            throw new InvalidOperationException("A value list holds only its selected item.");
        }
    }
}
