using System;
using System.IO;
using System.Xml.Serialization;

namespace MotorSelection
{
    /// <summary>
    /// 读写 XML 文件
    /// </summary>
    internal static class XmlFile
    {
        /// <summary>
        /// Reads the file as output's type into output. Returns false, with output untouched, when
        /// the file cannot be read or is not of that type.
        /// </summary>
        public static bool Read(ref object output, string path)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    output = new XmlSerializer(output.GetType()).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void Write(object obj, string path)
        {
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(obj.GetType()).Serialize(stream, obj);
            }
        }
    }
}
