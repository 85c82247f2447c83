/*
 * Builds a VersionHeader from a Version.xml file. The root's name and old attributes become the
 * version names. Each Entity element at any depth under the root becomes one entry, kept in
 * document order.
 */
using System.Xml;

namespace Game.Asset
{
    /// <summary>
    /// 패치 익스포트의 Version.xml 읽기
    /// &lt;Version name="1.0.3" old="1.0.2"&gt;&lt;Entity name="a.unity3d" version="3" crc="0" size="2048" /&gt;...&lt;/Version&gt;
    /// </summary>
    public static class VersionStream
    {
        public static VersionHeader Read(string path)
        {
            var document = new XmlDocument();
            document.Load(path);

            XmlElement root = document.DocumentElement;
            var header = new VersionHeader();
            header.VersionName = root.GetAttribute("name");
            header.OldVersionName = root.GetAttribute("old");

            foreach (XmlElement element in root.GetElementsByTagName("Entity"))
            {
                var entity = new VersionHeader.Entity();
                entity.name = element.GetAttribute("name");
                // GetAttribute returns an empty string for a missing attribute, so these Parse
                // calls throw when an attribute is missing or not numeric.
                entity.version = int.Parse(element.GetAttribute("version"));
                entity.CRCCode = uint.Parse(element.GetAttribute("crc"));
                entity.fileSize = long.Parse(element.GetAttribute("size"));
                header.GetList().Add(entity);
            }
            return header;
        }
    }
}
