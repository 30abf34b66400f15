/*
 * Reads and writes a fixed set of settings in a file named UserConfiguration.xml at the path given
 * to the constructor. ModifyXml loads the file, overwrites the text of each known element and
 * saves it back. ReadXml loads the file and parses the same elements into out values. Both methods
 * expect every element to exist already, and neither creates one.
 */
using System;
using System.Windows.Media;
using System.Xml;

namespace PhotoBook
{
    class XmlClass
    {
        string path;

        public XmlClass( string path)
        {
            // The path is joined to the file name by plain concatenation, so it must end with a
            // directory separator, or be empty to use the working directory.
            this.path = path;
        }

        public void ModifyXml(int interval, byte userchoose, Color first, Color second, bool mode, string imagepath )
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            string file = path + "UserConfiguration.xml";
            doc.Load(file);

            XmlNode xn = doc.DocumentElement;
            // The .// prefix finds the first element with that name at any depth under the root.
            // If the element is missing, SelectSingleNode returns null and the next line throws
            // NullReferenceException.
            XmlNode xmn = xn.SelectSingleNode(".//" + "Time");
            xmn.InnerText = interval.ToString();

            xmn = xn.SelectSingleNode(".//" + "UserChoose");
            xmn.InnerText = userchoose.ToString();

            // Only R, G and B are stored. Alpha is not saved, and ReadXml restores it as 255.
            xmn = xn.SelectSingleNode(".//" + "FColorR");
            xmn.InnerText = first.R.ToString();
            xmn = xn.SelectSingleNode(".//" + "FColorG");
            xmn.InnerText = first.G.ToString();
            xmn = xn.SelectSingleNode(".//" + "FColorB");
            xmn.InnerText = first.B.ToString();
            
            xmn = xn.SelectSingleNode(".//" + "SColorR");
            xmn.InnerText = second.R.ToString();
            xmn = xn.SelectSingleNode(".//" + "SColorG");
            xmn.InnerText = second.G.ToString();
            xmn = xn.SelectSingleNode(".//" + "SColorB");
            xmn.InnerText = second.B.ToString();

             xmn = xn.SelectSingleNode(".//" + "ImagePath");
            xmn.InnerText = imagepath;

            xmn = xn.SelectSingleNode(".//" + "Mode");
            // bool.ToString writes True or False, which Convert.ToBoolean in ReadXml parses back.
            xmn.InnerText = mode.ToString();

            doc.Save(file);

        }

        public void ReadXml(out int interval, out byte userchoose, out Color first, out Color second, out bool mode, out string imagepath)
        {
            // Both colors start with every channel at zero. Alpha is set at the end so both come
            // back fully opaque.
            first = new Color();
            second = new Color();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string file = path + "UserConfiguration.xml";
            doc.Load(file);

            XmlNode xn = doc.DocumentElement;
            XmlNode xmn = xn.SelectSingleNode(".//" + "Time");
            interval = Convert.ToInt32(xmn.InnerText);

            xmn = xn.SelectSingleNode(".//" + "UserChoose");
            // Convert.ToByte throws FormatException on non-numeric text and OverflowException
            // outside 0–255, so a hand-edited file with a bad value makes the whole read fail.
            userchoose = Convert.ToByte(xmn.InnerText);

            xmn = xn.SelectSingleNode(".//" + "FColorR");
            first.R = Convert.ToByte(xmn.InnerText);
            xmn = xn.SelectSingleNode(".//" + "FColorG");
            first.G = Convert.ToByte(xmn.InnerText);
            xmn = xn.SelectSingleNode(".//" + "FColorB");
            first.B = Convert.ToByte(xmn.InnerText);
            
            xmn = xn.SelectSingleNode(".//" + "SColorR");
            second.R = Convert.ToByte(xmn.InnerText);

            xmn = xn.SelectSingleNode(".//" + "SColorG");
            second.G = Convert.ToByte(xmn.InnerText);

            xmn = xn.SelectSingleNode(".//" + "SColorB");
            second.B = Convert.ToByte(xmn.InnerText);

            xmn = xn.SelectSingleNode(".//" + "ImagePath");
            imagepath = xmn.InnerText;

            xmn = xn.SelectSingleNode(".//" + "Mode");
            mode = Convert.ToBoolean(xmn.InnerText);

            first.A = 255;
            second.A = 255;
        }
    }
}
