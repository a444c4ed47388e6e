namespace PatternGenerator.PatternFileManager
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads and writes objects as XML files (pattern files, robot output files, layer styles) and
    /// checks XML files against a schema.
    /// </summary>
    public static class XmlSerializerTool
    {
        /// <summary>
        /// Writes the object to the file, replacing it, in the XML layout of the object's type.
        /// </summary>
        /// <param name="filePath">file to write</param>
        /// <param name="obj">object to write</param>
        public static void SerializeObjectToXmlFile(string filePath, object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, obj);
            }
        }

        /// <summary>
        /// Reads the file into a new object of the type of the object given, and hands that back
        /// through the same argument.
        /// </summary>
        /// <param name="filePath">file to read</param>
        /// <param name="obj">object whose type is read; replaced by the object read</param>
        public static void DeserializeXmlFileToObject(string filePath, ref object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (StreamReader reader = new StreamReader(filePath))
            {
                obj = serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Checks an XML file against an XSD schema file.
        /// </summary>
        /// <param name="xmlFilePath">file to check</param>
        /// <param name="xsdFilePath">schema</param>
        /// <returns>the errors found; empty when the file is valid</returns>
        public static List<string> ValidateXmlFile(string xmlFilePath, string xsdFilePath)
        {
            List<string> errors = new List<string>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas.Add(null, xsdFilePath);
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += (sender, e) => errors.Add(e.Message);
            try
            {
                using (XmlReader reader = XmlReader.Create(xmlFilePath, settings))
                {
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (XmlException ex)
            {
                errors.Add(ex.Message);
            }

            return errors;
        }
    }
}
