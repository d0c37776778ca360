namespace SPLiberationLib
{
    /// <summary>
    /// A search property's internal name with the name shown to users; stored in the settings.
    /// </summary>
    public class NameAndDisplayName
    {
        public NameAndDisplayName()
        {
        }

        public NameAndDisplayName(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }
    }
}
