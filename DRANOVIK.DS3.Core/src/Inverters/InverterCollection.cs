/*
 * Keeps a list of inverters and, whenever one is inserted or replaced, attaches any inverter
 * without a parent to the inverter this collection was created for.
 */
using DRANOVIK.DS3.Utilities.Collections;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class InverterCollection : Collection<IInverter>
    {
        public InverterCollection()
        {

        }

        public InverterCollection(IInverter parent)
        {
            this.Parent = parent;
        }

        public virtual void AddRange(InverterCollection inverters)
        {
            // Adds the other collection's inverters one by one through Add, in their order.
            inverters.ForEach((IInverter i) => this.Add(i));
        }

        protected IInverter Parent
        {
            get;
            set;
        }

        protected override void InsertItem(int index, IInverter inverter)
        {
            // Null is dropped without error; an inverter that already has a parent keeps it and is
            // only stored.
            if (inverter != null)
            {
                if (inverter.Parent == null)
                {
                    // With the parameterless constructor Parent is null, so the inverter is
                    // initialized with a null parent.
                    inverter.Initialize(this.Parent);
                }
                base.InsertItem(index, inverter);
            }
        }

        protected override void SetItem(int index, IInverter inverter)
        {
            if (inverter.Parent == null)
            {
                inverter.Initialize(this.Parent);
            }
            base.SetItem(index, inverter);
        }
    }
}
