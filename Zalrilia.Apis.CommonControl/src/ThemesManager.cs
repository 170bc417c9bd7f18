/*
 * Reads theme settings from an XML file into static fields. The only setting used is the
 * ChartColor of an entry named quoteChart, which goes into QuoteChartColor. A missing file changes
 * nothing. Every exception during loading or parsing is caught and ignored, so a bad file leaves
 * the earlier value in place.
 */
using System;
using System.Xml;
using System.IO;
using Zalrilia.Apis.Data;
using DevExpress.XtraGrid.Views.Layout;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Zalrilia.Apis.CommonControl
{
    public static class ThemesManager
    {
        /// <summary>
        /// Stays 0 until a file supplies a parseable ChartColor.
        /// </summary>
        public static int QuoteChartColor;

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public static void ReadThemesByFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the load from fetching external resources the file refers
                // to.
                doc.XmlResolver = null;
                try
                {
                    doc.Load(fileName);//加载配置文件
                    // If configuration is missing, indexing it for themes throws, and the catch
                    // below absorbs that. The null check here only catches a missing themes
                    // element.
                    XmlNode element = doc["configuration"]["themes"];//寻找结点
                    if (element == null) { return; }
                    if (element.ChildNodes.Count == 0) { return; }
                    int color = 0;
                    foreach (XmlNode node in element.ChildNodes)
                    {
                        // A child with no Name attribute throws here, which stops reading the
                        // remaining children.
                        if (!String.IsNullOrEmpty(node.Attributes["Name"].Value.ToString()))
                        {
                            string themesNode = node.Attributes["Name"].Value.ToString();
                            switch (themesNode)
                            {
                                case "quoteChart":
                                    // A value that is not an integer, such as "red", fails
                                    // TryParse and leaves QuoteChartColor unchanged.
                                    if (int.TryParse(node.Attributes["ChartColor"].Value.ToString(), out color))
                                    {
                                        QuoteChartColor = color;
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
