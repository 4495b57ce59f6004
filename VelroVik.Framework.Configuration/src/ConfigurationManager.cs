/*
 * Turns one child of a Framework XML section into a settings object. The section node comes either
 * from the application configuration through DeserializeSection or from a node passed in by a file
 * reader. GetSettings finds the named child, loads the type named by its type attribute and runs
 * XmlSerializer over that child, building a new serializer and object on each call.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

using VelroVik.Framework.Settings;
using VelroVik.Framework.Common.Helpers;

namespace VelroVik.Framework.Configuration
{
    public class ConfigurationManager : System.Configuration.ConfigurationSection
    {
        /// <summary>
        /// Null until DeserializeSection runs or the node constructor receives one, and GetSettings
        /// throws while it stays null.
        /// </summary>
        private XmlNode section;

        public ConfigurationManager()
        {
           
        }

        public ConfigurationManager(XmlNode section)
        {
            this.section = section;
            
        }

        /// <summary>
        /// Keeps the Framework section of the application configuration as it is written.
        /// </summary>
        protected override void DeserializeSection(XmlReader reader)
        {
            XmlDocument document = new XmlDocument();
            document.Load(reader);
            section = document.DocumentElement;
        }

        public ISettings GetSettings(string sectionName)
        {
            if (section == null)
                throw new Exception("Main section not found");

            // An XPath relative to the section, so a plain name picks the first child element with
            // that name.
            XmlNode currSettings = section.SelectSingleNode(sectionName);

            if (currSettings == null)
            {
                throw new Exception("Inner exception not found");
            }

            XmlAttribute attribute = currSettings.Attributes["type"];
            
            if (attribute == null)
            {
                throw new Exception("Attribute missing");
            }
            

            string typeName = attribute.Value;

            Type type = null;
            try
            {
               
                // The name must be one Type.GetType can resolve, so it is assembly-qualified
                // unless the type is in the calling assembly or mscorlib.
                type = Type.GetType(typeName, true);
         
            }
            catch (TypeLoadException e)
            {
                throw new Exception("Type loader exception", e);
            }
            catch (System.IO.FileNotFoundException e)
            {
                throw e;
            }

                        

            ArrayList includedTypes = new ArrayList();

            XmlNode includedTypesNode = currSettings.SelectSingleNode("IncludeTypes");
            
            if (includedTypesNode != null)
            {
                
                foreach (XmlNode includedTypeNode in includedTypesNode.ChildNodes)
                {
                    // Unlike the main type, this lookup returns null instead of throwing, so the
                    // unresolved name becomes the exception message.
                    Type includedType = Type.GetType(includedTypeNode.InnerText);

                    if (includedType == null)
                        throw new Exception(includedTypeNode.InnerText);

                    includedTypes.Add(includedType);
                }
            }


            XmlSerializer xmlSerializer = new XmlSerializer(type, (Type[])includedTypes.ToArray(typeof(Type)));



            XmlNodeReader reader = new XmlNodeReader(currSettings);
            // Fails when the child's element name and namespace differ from the root the
            // serializer expects for the type.
            if (!xmlSerializer.CanDeserialize(reader))
            {
                throw new Exception("Deserialize exception");
            }

            try
            {
                // The cast needs the configured type to implement ISettings.
                return (ISettings)xmlSerializer.Deserialize(reader);
            }
            catch (InvalidOperationException)
            {
                throw new Exception("Invalid operation exception");
            }

        }




    }
}
