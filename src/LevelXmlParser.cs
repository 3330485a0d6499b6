/*
 * Builds a LevelStaticInfo from level XML in document order, running each known element's read
 * function through Item's Parse, Create and addTo chain. Rows, stars and boosts are appended to
 * lists, while shots and colors overwrite fields, so a repeated shots element keeps the last one.
 * Numbers are trimmed and read with the invariant culture. A missing attribute, bad number or
 * unknown enum name throws out of parse, so no partial level is returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Reads a level file: each element under the root is parsed by the ItemParser of its name, and
/// what that creates adds itself to the level. Unknown elements are skipped.
/// </summary>
public static class LevelXmlParser
{
    /// <summary>
    /// Keys match element names exactly, case included. Each value is a prototype whose Parse makes
    /// a fresh Item per node, so the shared entries never hold a node.
    /// </summary>
    private static readonly Dictionary<string, ItemParser> _parsers = new Dictionary<string, ItemParser>
    {
        { "grid", new Item(readGrid) },
        { "star", new Item(readStar) },
        { "boost", new Item(readBoost) },
        { "shots", new Item((node, level) => level.shots = toInt(node.InnerText)) },
        { "colors", new Item((node, level) => level.colors = toInts(node.InnerText)) }
    };

    public static LevelStaticInfo parse(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        LevelStaticInfo level = new LevelStaticInfo();
        foreach (XmlNode node in document.DocumentElement.ChildNodes)
        {
            ItemParser parser;
            // The NodeType check skips comments and text that sit between elements.
            if (node.NodeType == XmlNodeType.Element && _parsers.TryGetValue(node.Name, out parser))
            {
                parser.Parse(node).Create().addTo(level);
            }
        }
        return level;
    }

    private static void readGrid(XmlNode node, LevelStaticInfo level)
    {
        foreach (XmlNode row in node.SelectNodes("row"))
        {
            level.bubblesField.Add(toInts(row.InnerText));
        }
        level.width = toInt(node.Attributes["width"].Value);
        // Height is bubblesField's count after the rows are added, so a second grid element stacks
        // its rows onto the first; row lengths are not checked against width.
        level.height = level.bubblesField.Count;
    }

    private static void readStar(XmlNode node, LevelStaticInfo level)
    {
        StarInfo star = new StarInfo();
        star.nedeedPoints = toInt(node.Attributes["points"].Value);
        star.gainedBananas = toInt(node.Attributes["bananas"].Value);
        level.stars.Add(star);
    }

    private static void readBoost(XmlNode node, LevelStaticInfo level)
    {
        // Enum.Parse is case-sensitive here, throws on an unknown name and also accepts a numeric
        // string.
        BoostInfo.Type type = (BoostInfo.Type)Enum.Parse(typeof(BoostInfo.Type), node.Attributes["type"].Value);
        BoostInfo.CurrencyType currency = (BoostInfo.CurrencyType)Enum.Parse(typeof(BoostInfo.CurrencyType), node.Attributes["currency"].Value);
        level.levelShopBoosts.Add(BoostFactory.createBoost(type, currency, toInt(node.Attributes["price"].Value)));
    }

    private static int toInt(string text)
    {
        return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
    }

    private static List<int> toInts(string text)
    {
        List<int> values = new List<int>();
        // Empty entries are dropped, so "1  2\n3" gives 1, 2, 3 and blank text gives an empty
        // list.
        foreach (string word in text.Split(new[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
        {
            values.Add(toInt(word));
        }
        return values;
    }

    /// <summary>
    /// Parser, creator and context of one element at once: parsing keeps the node, and adding
    /// reads it into the level.
    /// </summary>
    private class Item : ItemParser, ItemCreator, ItemContext
    {
        private readonly Action<XmlNode, LevelStaticInfo> _read;
        private XmlNode _node;

        public Item(Action<XmlNode, LevelStaticInfo> read)
        {
            _read = read;
        }

        public ItemCreator Parse(XmlNode node)
        {
            Item item = new Item(_read);
            item._node = node;
            return item;
        }

        public ItemContext Create()
        {
            return this;
        }

        public void addTo(LevelStaticInfo level)
        {
            _read(_node, level);
        }
    }
}
