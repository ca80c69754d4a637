using System.Xml;

/// <summary>
/// Интерфейс определяет объекты, которые могут быть сериализованы в XML-документ.
/// </summary>
public interface IXmlSerializable {
    /// <summary>
    /// Записывает состояние текущего объекта в указанный писатель XML-документа.
    /// </summary>
    void Serialize(XmlWriter writer);

    /// <summary>
    /// Загружает состояние текущего объекта из указанного читателя XML-документа.
    /// </summary>
    /// <param name="version">Версия структуры XML-документа.</param>
    /// <param name="reader">Внутренний XML-читатель.</param>
    void Deserialize(XmlReader reader, int version = -1);
}
