namespace LorriMex
{
    /// <summary>
    /// An item known by a numeric id
    /// </summary>
    public class IdItem
    {
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Is this the item with the given id
        /// </summary>
        /// <param name="Id">id to compare with</param>
        /// <returns>true - the ids are the same</returns>
        public bool AreYou(int Id)
        {
            return _Id == Id;
        }
    }

    /// <summary>
    /// An item known by a numeric id and by a name
    /// </summary>
    public class IdNamedItem : IdItem
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
