/*
 * Both calls take the whole XmlDocument, not a streaming reader or writer.
 */
using System.Xml;

/// <summary>
/// Аналог <see cref="IXmlSerializable"/>, но для работы с <see cref="XmlDocument"/>.
/// </summary>
public interface IXmlDocumentSerializable {
	void Serialize (XmlDocument xml);

	void Deserialize (XmlDocument xml);
}
