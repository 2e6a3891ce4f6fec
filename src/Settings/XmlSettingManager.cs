/*
 * Reads or writes one object of type T as XML at a fixed path using DataContractSerializer.
 * LoadXml throws when the file is missing or malformed, so callers must handle that. SaveXml
 * rejects null and replaces the file.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Settings
{
    internal class XmlSettingManager<T>
    {
        private readonly string _filePath;

        public XmlSettingManager(string filePath)
        {
            _filePath = filePath;
        }

        public T LoadXml()
        {
            using (XmlReader reader = XmlReader.Create(_filePath))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                // The cast fails if the file holds a different root type than T.
                return (T)serializer.ReadObject(reader);
            }
        }

        public void SaveXml(T obj)
        {
            if (obj == null) throw new System.ArgumentNullException(nameof(obj));

            // UTF8Encoding(false) writes no byte-order mark, and indentation keeps the file
            // readable by hand.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            // XmlWriter.Create with a path creates or truncates the file before anything is
            // written.
            using (XmlWriter writer = XmlWriter.Create(_filePath, settings))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(writer, obj);
                writer.Flush();
            }
        }
    }
}
