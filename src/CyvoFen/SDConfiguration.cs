using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using TelvaRo;

namespace CyvoFen
{
	/// <summary>
	/// This class loads, stores the Configuration parameters.
	/// Like user preferences etc.
	/// </summary>
	public class SDConfiguration
	{
		private XmlDocument ConfigData;
		private XmlNode		Configuration;

	
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ConfigFilePath">Path where config file exists.</param>
		public SDConfiguration(string ConfigFilePath)
		{
			//This will create the XMLDocument
			ConfigData = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities named in the
			// file.
			ConfigData.XmlResolver = null;
		
			LoadConfigurationData(ConfigFilePath);
			
		} //End of SDConfiguration Constructor.
		
		
		/// <summary>
		/// This method loads the configuration fromt the config file of XML format.
		/// </summary>
		private void LoadConfigurationData(string ConfigFile)
		{
			// Any failure to load, whether the file is missing or holds bad XML, overwrites the
			// file with defaults and loses its old contents. The second Load is not guarded, so a
			// failure there propagates to the caller.
			try
			{
				//Loading the Configuration File.
				ConfigData.Load(ConfigFile);
			}
			catch(Exception e)
			{
				string errMsg = e.Message;
				CreateNewConfiguration(ConfigFile);
				ConfigData.Load(ConfigFile);
			}

			//Getting the node "Configuration" from the XML file.
			XmlNodeList NodeCollection = ConfigData.SelectNodes("Configuration");
			// The root element. This is null if the file has no Configuration root.
			Configuration = NodeCollection.Item(0);
			
		}	//End of the LoadConfigurationData method.
		
		
		/// <summary>
		/// Writes the whole document, including attribute values changed through the collections
		/// returned below.
		/// </summary>
		public void StoreConfigurationData(String ConfigFilePath)
		{			
			// Save the document to a file.
			ConfigData.Save(ConfigFilePath);
		}
		
		
		/// <summary>
		/// This method initializes the configuration with the default values.
		/// This is called if initially the config file doesnt exists.
		/// </summary>
		private void CreateNewConfiguration(String ConfigFilePath)
		{
			//Create a new file.
			StreamWriter newFile = new StreamWriter(ConfigFilePath);
			
			newFile.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			newFile.WriteLine("<Configuration>");
			newFile.WriteLine("  <Preferences ShowCategory=\"True\" AutoCheck=\"False\" Sorting=\"Category\" ShowModificationDate=\"False\" ShowCreationDate=\"False\"></Preferences>");
			// This tag is split across two lines. The line break falls inside the start tag, so it
			// is only whitespace between attributes.
			newFile.WriteLine("  <Appearances ShowBackGroundColor=\"False\" ShowAlternateColor=\"False\" ShowAlternateTextColor=\"False\" BackGroundColor=\"-1\" ");
			newFile.WriteLine("AlternateColor=\"-16711681\" AlternateTextColor=\"-16777216\"></Appearances>");
			newFile.WriteLine("  <Security Privacy=\"Show Records\"></Security>");
			newFile.WriteLine("  <Font Family=\"Tahoma\" Size=\"10\" Bold=\"False\" Underline=\"False\" Italic=\"False\" StrikeOut=\"False\"></Font>");
			newFile.WriteLine("</Configuration>");

			newFile.Flush();
			newFile.Close();
		
		}//End of createNewConfiguration.
		
		
		public XmlAttributeCollection Preferences
		{
			// Children are indexed by position, so the file must keep the order Preferences,
			// Appearances, Security, Font. Indentation does not shift these indices because
			// XmlDocument drops whitespace by default, but a comment node would.
			get{return Configuration.ChildNodes[0].Attributes;}
		}

	
		public XmlAttributeCollection Appearances
		{
			get{return Configuration.ChildNodes[1].Attributes;}
		}

		public XmlAttributeCollection Security
		{
			get{return Configuration.ChildNodes[2].Attributes;}
		}
		
		public XmlAttributeCollection Font
		{
			get{return Configuration.ChildNodes[3].Attributes;}
		}

	
	} //End of SDConfiguration class.
} //End of namespace CyvoFen.
