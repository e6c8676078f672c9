/*
 * Exposes one configuration-section attribute, "name", read and written through the base section's
 * property bag, and prints it as "Name = value".
 */
using System.Configuration;
using System.Text;


namespace IxreVio
{
    public class AppConfig: System.Configuration.ConfigurationSection 
    {
        public AppConfig()
        {


        }
        [ConfigurationProperty("name")]
        public string Name
        {
            get { return ((string)(base["name"])); }
            set { base["name"] = value; }

        }
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.AppendFormat("Name = {0}", Name);
            return (result.ToString());
        }

    }




}
