using System;
using System.IO;
using System.Xml.Serialization;

namespace PadConnect
{
    /// <summary>
    /// license.xml: the licence key and the preview flag.
    /// </summary>
    [Serializable]
    public class SerializableData
    {
        public LicenseData licenseData = new LicenseData();

        public static SerializableData DeserializeFromXML(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                return (SerializableData)new XmlSerializer(typeof(SerializableData)).Deserialize(fs);
        }

        public static void SerializeToXML(SerializableData data, string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                new XmlSerializer(typeof(SerializableData)).Serialize(fs, data);
        }
    }

    [Serializable]
    public class LicenseData
    {
        public string _SN = "";
        public string _Preview = "";
    }
}
