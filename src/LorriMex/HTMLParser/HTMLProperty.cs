/*
 * Holds one tag attribute as a name and a value, which only the constructor can set, and writes it
 * back as name="value" text.
 */
namespace LorriMex.HTMLParser
{
    /// <summary>
    /// One attribute of a tag, as name and value
    /// </summary>
    public class HTMLProperty
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            private set { _Name = value; }
        }

        private string _Value;
        public string Value
        {
            get { return _Value; }
            private set { _Value = value; }
        }

        public HTMLProperty(string Name, string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }

        public override string ToString()
        {
            // For example, a name of lang and a value of en give lang="en".
            return Name + "=\"" + Value + "\"";
        }
    }
}
