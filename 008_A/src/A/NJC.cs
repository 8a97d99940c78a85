namespace A
{
    using System.Collections.Generic;
    using ZALRELIN.Device.BlackBerry.Serialization;
    using ZALRELIN.WindowsPhone.SyncServices;

    /// <summary>
    /// The field labels of a contact manager (NIC.XQ): loaded from its device's label records. A
    /// label is found by its number in a category, or by its key (any case) in any of the
    /// categories asked; a key that is a number is looked up as one.
    /// </summary>
    internal class NJC : IXK<YKH>, XKH
    {
        private NIC owner;

        internal NJC(NIC owner)
        {
            this.owner = owner;
        }

        protected override bool CP(RLK task, object state)
        {
            this.Clear();
            foreach (ContactPropertyLabelRecord record in this.owner.GZ.MC.XB<ContactPropertyLabelRecord>() ?? new ContactPropertyLabelRecord[0])
            {
                this.Add(new ContactLabel(record.Id, record.Name, record.LabelName, record.LabelType, record.Kind));
            }
            return true;
        }

        public YKH JB(int id, string key, string name, ALH category, ZKH kind)
        {
            ContactLabel label = new ContactLabel(id, key, name, category, kind);
            this.Add(label);
            return label;
        }

        public YKH UD(int id, ALH category)
        {
            return this.Find(label => label.WC == id && label.TH == category);
        }

        public YKH UD(string key, ALH category)
        {
            int id;
            if (int.TryParse(key, out id))
            {
                return this.UD(id, category);
            }
            return this.Find(label => (label.TH & category) != ALH.None && string.Compare(label.SH, key, true) == 0);
        }

        public YKH[] QH(ALH category)
        {
            return this.FindAll(label => (label.TH & category) == category).ToArray();
        }

        YKH XKH.this[int index]
        {
            get { return this[index]; }
        }
    }
}
