/*
 * Holds one talent built from an XML node plus two color strings supplied by the caller.
 */
using System.Xml;

[System.Serializable]
public class 天赋
{
    public int 编号;
    public string 色号;
    public string 名称;
    public string 介绍;
    public string 文字色号;
    public 天赋(string color1, string color2, XmlNode t)
    {
        // Attributes are read by position, not by name, so the attribute order in the XML node
        // matters.
        编号 = int.Parse(t.Attributes[0].Value);
        色号 = color1;
        名称 = t.Attributes[1].Value;
        介绍 = t.Attributes[2].Value;
        文字色号 = color2;
    }
}
