/*
 * Loads per-language UI button settings from XML: FontConfig reads a Languages element holding a
 * list of Language entries, and each Language reads its four button configs in a fixed order
 * through their own IXmlSerializable code. GetLanguageConfig then picks one entry for the current
 * Localization.language name, by position in the list rather than by the entry's own language
 * attribute. Writing mirrors reading, so a written file reads back in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace EscapeEngine
{
    [XmlRootAttribute("Languages")]
    public class FontConfig : IXmlSerializable
    {
        /// <summary>
        /// Filled only by ReadXml; before that it is null, so GetLanguageConfig and WriteXml throw.
        /// </summary>
        List<Language> languages;

        public FontConfig()
        { 

        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Consumes the Languages start tag so the loop starts on the first Language element.
            reader.ReadStartElement();

            languages = new List<Language>();

            XmlSerializer langSerializer = new XmlSerializer(typeof(Language));

            // Each Deserialize call consumes one whole Language element, ending with its
            // ReadEndElement, so the loop stops on the closing Languages tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                languages.Add((Language)langSerializer.Deserialize(reader));
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer langSerializer = new XmlSerializer(typeof(Language));

            foreach (Language lang in languages)
            {
                langSerializer.Serialize(writer, lang);
            }
        }
        
        /// <summary>
        /// Positions are fixed: English 0, German 1, Japanese 2, French 3, Chinese 4, Korean 5,
        /// Portuguese 6, Russian 7, Spanish 8, and any other name falls back to 0. The XML must
        /// list entries in that order; with fewer than nine, a language past the end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Language GetLanguageConfig()
        {
            if (Localization.language.Equals("English"))
            {
                return languages[0];
            }
            else if (Localization.language.Equals("German"))
            {
                return languages[1];
            }
            else if (Localization.language.Equals("Japanese"))
            {
                return languages[2];
            }
            else if (Localization.language.Equals("French"))
            {
                return languages[3];
            }
            else if (Localization.language.Equals("Chinese"))
            {
                return languages[4];
            }
            else if (Localization.language.Equals("Korean"))
            {
                return languages[5];
            }
            else if (Localization.language.Equals("Portuguese"))
            {
                return languages[6];
            }
            else if (Localization.language.Equals("Russian"))
            {
                return languages[7];
            }
            else if (Localization.language.Equals("Spanish"))
            {
                return languages[8];
            }
            else
            {
                return languages[0];
            }
        }
    }

    [System.Serializable]
    [XmlRootAttribute("Language")]
    public class Language : IXmlSerializable
    {
        /// <summary>
        /// Read from the language attribute and written back, but not used to choose an entry.
        /// </summary>
        string language;

        BaseButtonConfig baseButtonConfig;
        SpecialButton1Config specialButton1Config;
        SpecialButton2Config specialButton2Config;
        BigButtonConfig bigButtonConfig;

        public Language()
        { 

        }

        #region Exposed properties

        public BaseButtonConfig UIBaseButtonConfig
        {
            get { return baseButtonConfig; }
        }

        public SpecialButton1Config UISpecialButton1Config
        {
            get { return specialButton1Config; }
        }

        public SpecialButton2Config UISpecialButton2Config
        {
            get { return specialButton2Config; }
        }

        public BigButtonConfig UIBigButtonConfig
        {
            get { return bigButtonConfig; }
        }
        #endregion

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Taken before ReadToFollowing moves the reader off the Language element's start tag.
            language = reader.GetAttribute("language");
            // Jumps to the first BaseButton element after the current position; the four
            // Deserialize calls below then expect BaseButton, SpecialButton1, SpecialButton2 and
            // BigButton in that order, each button's ReadXml stepping just past its own start tag.
            reader.ReadToFollowing("BaseButton");

            XmlSerializer baseButtonSerializer = new XmlSerializer(typeof(BaseButtonConfig));
            baseButtonConfig = (BaseButtonConfig)baseButtonSerializer.Deserialize(reader);

            XmlSerializer specialButton1Serializer = new XmlSerializer(typeof(SpecialButton1Config));
            specialButton1Config = (SpecialButton1Config)specialButton1Serializer.Deserialize(reader);

            XmlSerializer specialButton2Serializer = new XmlSerializer(typeof(SpecialButton2Config));
            specialButton2Config = (SpecialButton2Config)specialButton2Serializer.Deserialize(reader);

            XmlSerializer bigButtonSerializer = new XmlSerializer(typeof(BigButtonConfig));
            bigButtonConfig = (BigButtonConfig)bigButtonSerializer.Deserialize(reader);

            // Consumes the closing Language tag so FontConfig's loop lands on the next entry.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Written first, since attributes must precede the child elements the serializers
            // below add, in the same order ReadXml expects.
            writer.WriteAttributeString("language", language);

            XmlSerializer baseButtonSerializer = new XmlSerializer(typeof(BaseButtonConfig));
            baseButtonSerializer.Serialize(writer, baseButtonConfig);

            XmlSerializer specialButton1Serializer = new XmlSerializer(typeof(SpecialButton1Config));
            specialButton1Serializer.Serialize(writer, specialButton1Config);

            XmlSerializer specialButton2Serializer = new XmlSerializer(typeof(SpecialButton2Config));
            specialButton2Serializer.Serialize(writer, specialButton2Config);

            XmlSerializer bigButtonSerializer = new XmlSerializer(typeof(BigButtonConfig));
            bigButtonSerializer.Serialize(writer, bigButtonConfig);
        }
    }
}
