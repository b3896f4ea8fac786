// Stand-in for the TinyXmlParser library (not rebuilt): hands on to System.Xml.
using System.Collections.Generic;

namespace TinyXmlParser
{
	public class XmlNode
	{
		public List<XmlNode> ChildNodes = new List<XmlNode>();
		public Dictionary<string, string> Attributes = new Dictionary<string, string>();
		public XmlNode(System.Xml.XmlElement e)
		{
			foreach (System.Xml.XmlAttribute a in e.Attributes)
				Attributes[a.Name] = a.Value;
			foreach (System.Xml.XmlNode c in e.ChildNodes)
				if (c is System.Xml.XmlElement ce)
					ChildNodes.Add(new XmlNode(ce));
		}
	}

	public class XmlDocument
	{
		public XmlNode FirstChild;
		public void LoadXml(string xml)
		{
			System.Xml.XmlDocument d = new System.Xml.XmlDocument();
			d.LoadXml(xml.TrimStart('\uFEFF'));
			FirstChild = new XmlNode(d.DocumentElement);
		}
	}
}
