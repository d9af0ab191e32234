using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class DataSerializer : MonoBehaviour
{
	// Reads the XML text into a new object of the template's type.
	public virtual object InfoLoad(TextAsset text, object template)
	{
		XmlSerializer serializer = new XmlSerializer(template.GetType());
		return serializer.Deserialize(new StringReader(text.text));
	}
}
