namespace ConfigurationWizard
{
    /// <summary>
    /// One account that the host found, from an "id:name:description" record. The account list
    /// shows its name.
    /// </summary>
    public class Account
    {
        public string id;
        public string name;
        public string description;

        public override string ToString()
        {
            return name;
        }
    }
}
