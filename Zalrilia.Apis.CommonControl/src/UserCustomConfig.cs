/*
 * Loads a user-defined menu tree from an XML file into UserCustomMenu. ReadMenuExtentFile turns
 * the configuration/MenuItem element into one top-level entry and each of its element children
 * into a second-level entry. It then hands every grandchild to ReadMenuExtent, which recurses
 * depth-first through any deeper nesting. Each node is a UserCustomMenuDate whose
 * lstSubCateMenuData holds its children. An exception anywhere during loading, including inside
 * ReadMenuExtent, empties the whole UserCustomMenu list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// ReadMenuExtentFile adds to UserCustomMenu without clearing it first. A failed read, however,
    /// clears everything, including entries kept from earlier successful calls.
    /// </summary>
    public sealed class UserCustomConfig
    {
        /// <summary>
        /// 用户自定义的菜单集合
        /// </summary>
        public List<UserCustomMenuDate> UserCustomMenu = new List<UserCustomMenuDate>();

        /// <summary>
        /// 读取文件节点
        /// </summary>
        /// <param name="fileName"></param>
        public void ReadMenuExtentFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                XmlDocument xmldoc = new XmlDocument();
                try
                {
                    xmldoc.Load(fileName);
                    // If the document has no configuration root, the first indexer yields null and
                    // the second lookup throws, which the catch below turns into an empty list.
                    XmlNode myNode = xmldoc["configuration"]["MenuItem"];
                    if (myNode == null) return;
                    if (myNode.ChildNodes.Count == 0) return;
                    UserCustomMenuDate menu = new UserCustomMenuDate();
                    // Action, Name, IsVisible and Icon are required on the top and second levels:
                    // a missing attribute throws here, and the catch clears the list.
                    menu.Action = myNode.Attributes["Action"].Value.ToString();
                    menu.Name = myNode.Attributes["Name"].Value.ToString();
                    bool isVisible = true;
                    // When IsVisible does not parse as a boolean, Visible keeps its default of
                    // true.
                    if (bool.TryParse(myNode.Attributes["IsVisible"].Value, out isVisible))
                    {
                        menu.Visible = isVisible;
                    }
                    string imageName = myNode.Attributes["Icon"].Value.ToString();
                    if (File.Exists(imageName))
                    {
                        // Icons are requested at 10 by 10 scaled by ScaleUI, so a scale of 1.5
                        // gives 15 by 15. A missing icon file leaves image null.
                        menu.image = new Icon(imageName, (int)(10f * ApplicationParamater.ScaleUI.X), (int)(10f * ApplicationParamater.ScaleUI.Y));
                    }
                    UserCustomMenu.Add(menu);

                    foreach (XmlNode itemNode in myNode.ChildNodes)
                    {
                        // A comment or text between the menu elements is no menu entry.
                        if (itemNode.NodeType != XmlNodeType.Element) continue;
                        UserCustomMenuDate sonmenu = new UserCustomMenuDate();
                        sonmenu.Action = itemNode.Attributes["Action"].Value.ToString();
                        sonmenu.Name = itemNode.Attributes["Name"].Value.ToString();
                        if (bool.TryParse(itemNode.Attributes["IsVisible"].Value, out isVisible))
                        {
                            sonmenu.Visible = isVisible;
                        }
                        imageName = itemNode.Attributes["Icon"].Value.ToString();
                        if (File.Exists(imageName))
                        {
                            sonmenu.image = new Icon(imageName, (int)(10f * ApplicationParamater.ScaleUI.X), (int)(10f * ApplicationParamater.ScaleUI.Y));
                        }
                        menu.lstSubCateMenuData.Add(sonmenu);

                        // Deeper levels go through ReadMenuExtent, which accepts a missing Action
                        // or Name but not a missing Icon or IsVisible.
                        foreach (XmlNode childNode in itemNode.ChildNodes)
                        {
                            ReadMenuExtent(sonmenu, childNode);
                        }

                    }
                }
                catch (Exception)
                {
                    this.UserCustomMenu.Clear();
                }
            }
        }

        /// <summary>
        /// 读取文件节点
        /// </summary>
        /// <param name="xml"></param>
        private void ReadMenuExtent(UserCustomMenuDate menu, XmlNode xml)
        {
            if (xml == null || xml.NodeType != XmlNodeType.Element) return;
            if (menu == null) return;
            UserCustomMenuDate eMenu = new UserCustomMenuDate();
            if (xml.Attributes["Action"] != null)
                eMenu.Action = xml.Attributes["Action"].Value.ToString();
            else
                eMenu.Action = "";
            if (xml.Attributes["Name"] != null)
                eMenu.Name = xml.Attributes["Name"].Value.ToString();
            else eMenu.Name = "";
            // Icon and IsVisible are read without a null check, so a node missing either throws,
            // and ReadMenuExtentFile's catch then empties the list.
            string imageName = xml.Attributes["Icon"].Value.ToString();
            bool isVisible = true;
            if (bool.TryParse(xml.Attributes["IsVisible"].Value, out isVisible))
            {
                eMenu.Visible = isVisible;
            }
            // Unlike the upper two levels, icons here load at the size the Icon constructor picks,
            // with no ScaleUI scaling.
            if (File.Exists(imageName))
                eMenu.image = new Icon(imageName);
            menu.lstSubCateMenuData.Add(eMenu);
            foreach (XmlNode menuItem in xml.ChildNodes)
            {
                this.ReadMenuExtent(eMenu, menuItem);
            }
        }
    }

    public class UserCustomMenuDate
    {
        public string Name;
        public string Action;
        private bool m_Visible = true;
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }
        public Icon image;
        public bool IsIEOpen;

        public Collection<UserCustomMenuDate> lstSubCateMenuData;

        /// <summary>
        /// Creating the collection here lets the parser add children to any node without a null
        /// check.
        /// </summary>
        public UserCustomMenuDate()
        {
            lstSubCateMenuData = new Collection<UserCustomMenuDate>();
        }
    }
}
