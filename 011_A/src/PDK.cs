using WUL.Localization;
namespace A
{
    /// <summary>
    /// Immutable description of one field type. The code, key, label, category and kind are fixed
    /// at construction, and only getters are exposed.
    /// </summary>
    class PDK : YKH
    {
        private int code;
        private string label;
        private string key;
        private ALH category;
        private ZKH kind;
        public PDK(int code, string key, string label, ALH category, ZKH kind)
        {
            this.code = code;
            this.key = key;
            this.label = label;
            this.category = category;
            this.kind = kind;
        }
        /// <summary>
        /// Formatting the object yields its label, so anything that displays it shows the label.
        /// </summary>
        public override string ToString()
        {
            return label;
        }
        public int WC
        {
            get { return code; }
        }
        public string GE
        {
            get { return label; }
        }
        public string SH
        {
            get { return key; }
        }
        public ALH TH
        {
            get { return category; }
        }
        public ZKH NH
        {
            get { return kind; }
        }
    }
}
