/*
 * Deserializes XML text into an object of a requested type for the JsonFx reader, running
 * XmlSerializer over an XmlReader built from the settings given to the constructor. CreateSettings
 * supplies a default set of those settings, and ContentType reports application/xml.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace JsonFx.Xml {
	using Reader;

  public class XmlDataReader : IDataReader {
    #region Constants

    public const string XmlMimeType = "application/xml";

    #endregion Constants

    #region Fields

    private readonly XmlReaderSettings Settings;

    #endregion Fields

    #region Init

    public XmlDataReader(XmlReaderSettings settings, XmlSerializerNamespaces namespaces) {
      if (settings == null) {
        throw new System.ArgumentNullException("settings");
      }

      this.Settings = settings;

      if (namespaces == null) {
        namespaces = new XmlSerializerNamespaces();
        namespaces.Add(String.Empty, String.Empty);
      }
    }

    #endregion Init

    #region IDataReader Members

    public string ContentType {
      get { return XmlDataReader.XmlMimeType; }
    }

    public object Deserialize(TextReader input, Type type) {
      // Each call builds a fresh reader and serializer; MoveToContent skips the declaration and
      // other non-content nodes so deserialization starts at the root element.
      XmlReader reader = XmlReader.Create(input, this.Settings);
      reader.MoveToContent();
      XmlSerializer serializer = new XmlSerializer(type);
      return serializer.Deserialize(reader);
    }

    #endregion IDataReader Members

    #region Utility Methods

    /// <summary>
    /// The defaults set CloseInput to false, so closing an XmlReader leaves the caller's TextReader
    /// open and the caller still owns it.
    /// </summary>
    public static XmlReaderSettings CreateSettings() {
      XmlReaderSettings settings = new XmlReaderSettings();

      // safe defaults
      settings.CloseInput = false;
      // Auto accepts a whole document or a fragment, and dropping comments, whitespace and
      // processing instructions leaves only data nodes for the serializer.
      settings.ConformanceLevel = ConformanceLevel.Auto;
      settings.IgnoreComments = true;
      settings.IgnoreWhitespace = true;
      settings.IgnoreProcessingInstructions = true;

      return settings;
    }

    #endregion Utility Methods
  }
}
