using System;
using System.Xml;
using System.IO;
namespace CyvoFen
{
    /// <summary>
    /// Settings file wrapper. The Configuration element must hold Preferences, Appearances,
    /// Security and Font in that order, because the properties read child nodes by position.
    /// </summary>
    public class SDConfiguration
    {
        private XmlDocument ConfigData;
        private XmlNode Configuration;

        public SDConfiguration(string ConfigFilePath)
        {
            ConfigData = new XmlDocument();
            LoadConfigurationData(ConfigFilePath);
        }

        /// <summary>
        /// If loading fails for any reason, the file is overwritten with defaults and loaded again;
        /// an error on that second load is not caught.
        /// </summary>
        private void LoadConfigurationData(string ConfigFile)
        {
            try
            {
                ConfigData.Load(ConfigFile);
                
            }
            catch (Exception exp)
            {
                string text = exp.Message;
                CreateNewConfiguration(ConfigFile);
                ConfigData.Load(ConfigFile);
            }
            // If the root is not named Configuration, Configuration stays null and every property
            // throws.
            XmlNodeList NodeList = ConfigData.SelectNodes("Configuration");
            Configuration = NodeList.Item(0);
        }

        public void StoreConfigurationData(string ConfigFilePath)
        {
            ConfigData.Save(ConfigFilePath);
        }
        private void CreateNewConfiguration(string ConfigFilePath)
        {
            StreamWriter ossta = new StreamWriter(ConfigFilePath);
            ossta.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
            ossta.WriteLine(@"<Configuration>");
            ossta.WriteLine(@"  <Preferences ShowCategory=""True"" AutoCheck=""False"" Sorting=""Category"" ShowModificationDate=""False"" ShowCreationDate=""False""></Preferences>");
            // Colors are stored as signed ARGB integers, so -1 is opaque white.
            ossta.WriteLine(@"  <Appearances ShowBackGroundColor=""False"" ShowAlternateColor=""False"" ShowAlternateTextColor=""False"" BackGroundColor=""-1"" ");
            ossta.WriteLine(@"AlternateColor=""-16711681"" AlternateTextColor=""-16777216""></Appearances>");
            ossta.WriteLine(@"  <Security Privacy=""Show Records""></Security>");
            ossta.WriteLine(@"  <Font Family=""Tahoma"" Size=""10"" Bold=""False"" Underline=""False"" Italic=""False"" StrikeOut=""False""></Font>");
            ossta.WriteLine(@"</Configuration>");
            ossta.Flush();
            ossta.Close();
            
        }
        /// <summary>
        /// The returned attributes belong to the live document; edits are written to disk only by
        /// StoreConfigurationData.
        /// </summary>
        public XmlAttributeCollection Preferences
        {
            get
            {
                return Configuration.ChildNodes[0].Attributes;
                
            }
        }
        public XmlAttributeCollection Appearances
        {
            get
            {
                return Configuration.ChildNodes[1].Attributes;
            }
        }
        public XmlAttributeCollection Security
        {
            get
            {
                return Configuration.ChildNodes[2].Attributes;
            }
        }
        public XmlAttributeCollection Font
        {
            get
            {
                return Configuration.ChildNodes[3].Attributes;
            }
        }
    }
}
