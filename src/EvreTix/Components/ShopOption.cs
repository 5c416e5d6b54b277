/*
 * Bid-assist settings kept as XML in Config/Shop.config under the site root. ShopConfig
 * deserializes the whole file into a ShopConfigInfo, and Update writes one back. Every setting is
 * held as a string.
 */
namespace EvreTix.Components
{
    /// <summary>
    /// The auction's bid-assist settings.
    /// </summary>
    public class ShopConfigInfo
    {
        public string Start { get; set; }
        public string User { get; set; }
        public string Times { get; set; }
        public string Mnum { get; set; }
        public string Pnum { get; set; }
        public string Snum { get; set; }
        public string Price { get; set; }
        public string Interval { get; set; }
    }

    /// <summary>
    /// Reads and writes the shop settings file Config/Shop.config.
    /// </summary>
    public class ShopOption
    {
        private static readonly System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ShopConfigInfo));

        private static string ConfigPath
        {
            get { return SiteConfig.SiteMapath() + "Config/Shop.config"; }
        }

        public ShopConfigInfo ShopConfig()
        {
            // OpenRead throws when the file is missing; no default settings are returned.
            using (System.IO.FileStream fs = System.IO.File.OpenRead(ConfigPath))
            {
                return (ShopConfigInfo)serializer.Deserialize(fs);
            }
        }

        public void Update(ShopConfigInfo config)
        {
            // File.Create replaces the whole file, so only the values in config remain afterwards.
            using (System.IO.FileStream fs = System.IO.File.Create(ConfigPath))
            {
                serializer.Serialize(fs, config);
            }
        }
    }
}
