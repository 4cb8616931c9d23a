namespace LorriMex.HTMLParser
{
    /// <summary>
    /// A list of tags that share a name, such as a CSS class or an id
    /// </summary>
    public class HTMLNamedTagList : HTMLTagList
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            private set { _Name = value; }
        }

        public HTMLNamedTagList(string Name)
        {
            this.Name = Name;
        }
    }
}
