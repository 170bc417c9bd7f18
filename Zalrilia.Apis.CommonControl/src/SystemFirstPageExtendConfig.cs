/*
 * Loads the home page window layout from an XML file into static state: a display mode, a
 * single-view chart type, and a list of window entries. ReadExtendInfromForXmlFile must run before
 * ShowModel, OnlyViewMode or FunctionList are read. It clears the list, then reads the Model and
 * OnlyViewMode attributes of the configuration/windows element. It turns each child element into a
 * FirstPageFrom, keeps only the visible entries and sorts them by Order. Any exception ends the
 * load and leaves the entries added so far, in file order and unsorted. A missing file empties the
 * list but keeps the previous mode values.
 */
using System.Collections.Generic;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 首页功能窗体扩展属性
    /// </summary>
    public static class SystemFirstPageExtendConfig
    {
        //首页显示模式
        private static FromShowModel showModel;

        //单一显示模式
        private static ChartViewType m_OnlyViewMode;

        /// <summary>
        /// 首页显示模式
        /// </summary>
        public static FromShowModel ShowModel
        {
            get { return showModel; }
        }


        public static ChartViewType OnlyViewMode
        {
            get { return m_OnlyViewMode; }
        }



        //扩展功能信息
        private static List<FirstPageFrom> m_functionList = new List<FirstPageFrom>();
        /// <summary>
        /// Returns the live list, so anything a caller adds or removes stays until the next load
        /// clears it.
        /// </summary>
        public static List<FirstPageFrom> FunctionList
        {
            get { return m_functionList; }
        }


        public static void ReadExtendInfromForXmlFile(string fileName)
        {
            m_functionList.Clear();
            if (System.IO.File.Exists(fileName))
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                try
                {
                    xmlDoc.Load(fileName);
                    // ShowModel is set to ArrangeIcons before the Model attribute is read. If that
                    // read throws, ShowModel keeps ArrangeIcons.
                    int model = (int)FromShowModel.ArrangeIcons;//设置默认
                    showModel = (FromShowModel)model;
                    // Each attribute read below must be present. A missing attribute makes .Value
                    // throw, and the catch then ends the whole load.
                    System.Xml.XmlNode windowsNodes = xmlDoc["configuration"]["windows"];
                    // Any integer is cast to FromShowModel as it stands. Text that is not a number
                    // falls back to ArrangeIcons.
                    if (int.TryParse(windowsNodes.Attributes["Model"].Value.ToString(), out model))
                    {
                        showModel = (FromShowModel)model;
                    }
                    else
                    {
                        showModel = FromShowModel.ArrangeIcons;
                    }
                    FirstPageFrom pageForm;
                    int number = 0;
                    bool isVisible = true;
                    // If OnlyViewMode is not an integer, the previous value is kept.
                    if (int.TryParse(windowsNodes.Attributes["OnlyViewMode"].Value.ToString(), out number))
                    {
                        m_OnlyViewMode = (Zalrilia.Apis.CommonControl.ChartViewType)number;
                    }
                    foreach (System.Xml.XmlNode windowNode in windowsNodes.ChildNodes)
                    {
                        // A comment between the window elements is no window.
                        if (windowNode.NodeType != System.Xml.XmlNodeType.Element) continue;
                        pageForm = new FirstPageFrom();
                        System.Drawing.Point loction = new System.Drawing.Point(0, 0);
                        // Name holds the numeric value of a FunctionName. Text that is not a
                        // number gives None.
                        if (int.TryParse(windowNode.Attributes["Name"].Value.ToString(), out number))
                        {
                            pageForm.FunName = (FunctionName)number;
                        }
                        else
                        {
                            pageForm.FunName = FunctionName.None;
                        }
                        // bool.TryParse accepts "true" or "false" in any letter case. Any other
                        // text makes the entry invisible, and it is then left out at the
                        // visibility check below.
                        if (bool.TryParse(windowNode.Attributes["IsVisible"].Value.ToString(), out isVisible))
                        {
                            pageForm.IsVisible = isVisible;
                        }
                        else
                        {
                            pageForm.IsVisible = false;
                        }
                        number = 0;

                        // An Order that is not a number falls back to 4.
                        if (int.TryParse(windowNode.Attributes["order"].Value.ToString(), out number))
                        {
                            pageForm.Order = number;
                        }
                        else
                        {
                            pageForm.Order = 4;
                        }

                        // Point has the form "x*y". For example, "120*45" splits on '*' into "120"
                        // and "45", giving (120,45). A single part or a part that is not a number
                        // leaves that coordinate at 0, and parts after the second are ignored.
                        if (!string.IsNullOrEmpty(windowNode.Attributes["Point"].Value.ToString()))
                        {
                            string[] pointParts = windowNode.Attributes["Point"].Value.ToString().Split('*');
                            if (pointParts.Length > 1)
                            {
                                number = 0;
                                if (int.TryParse(pointParts[0], out number))
                                {
                                    loction.X = number;
                                }
                                number = 0;
                                if (int.TryParse(pointParts[1], out number))
                                {
                                    loction.Y = number;
                                }
                            }
                        }
                        // Assigned even when Point was empty, in which case the location is (0,0).
                        pageForm.Location = loction;

                        // size has the form "width*height". For example, "200*150" gives Width 200
                        // and Height 150. A value that doesn't parse leaves that dimension at 0.
                        if (!string.IsNullOrEmpty(windowNode.Attributes["size"].Value.ToString()))
                        {
                            string[] sizeParts = windowNode.Attributes["size"].Value.ToString().Split('*');
                            if (sizeParts.Length > 1)
                            {
                                number = 0;
                                if (int.TryParse(sizeParts[0], out number))
                                {
                                    pageForm.Width = number;
                                }
                                number = 0;
                                if (int.TryParse(sizeParts[1], out number))
                                {
                                    pageForm.Height = number;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(windowNode.Attributes["CycleType"].Value.ToString()))
                        {
                            number = -1;
                            // An integer is cast to CycleType as it stands. Otherwise DefaultCycle
                            // keeps its Day initializer.
                            if (int.TryParse(windowNode.Attributes["CycleType"].Value.ToString(), out number))
                            {
                                pageForm.DefaultCycle = (Zalrilia.Apis.Data.CycleType)number;
                            }
                        }

                        // An empty goodsCode or Exchange leaves that property null.
                        if (!string.IsNullOrEmpty(windowNode.Attributes["goodsCode"].Value.ToString()))
                        {
                            pageForm.GoodsCode = windowNode.Attributes["goodsCode"].Value.ToString();
                        }

                        if (!string.IsNullOrEmpty(windowNode.Attributes["Exchange"].Value.ToString()))
                        {
                            pageForm.Exchange = windowNode.Attributes["Exchange"].Value.ToString();
                        }
                        // Entries whose IsVisible resolved to false are parsed but never stored.
                        if (pageForm.IsVisible)
                        {
                            m_functionList.Add(pageForm);
                        }

                    }//end foreach

                    // List.Sort is not stable, so entries with equal Order may come out in any
                    // relative order.
                    m_functionList.Sort(new OrderComparer());

                }
                catch (System.Exception)
                {

                }
            }
        }

    }


    /// <summary>
    /// 首页页面窗体扩展属性类
    /// </summary>
    public class FirstPageFrom
    {
        private FunctionName m_FunName;//功能名称
        public FunctionName FunName
        {
            get { return m_FunName; }
            set { m_FunName = value; }
        }

        /// <summary>
        /// Defaults to true, but the loader always sets it from the IsVisible attribute.
        /// </summary>
        private bool m_IsVisible = true;//是否当前可视
        public bool IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }

        private int m_order = 0;//菜单排列顺序
        public int Order
        {
            get { return m_order; }
            set { m_order = value; }
        }

        private System.Drawing.Point m_Location;//窗体图标位置
        public System.Drawing.Point Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        private int m_Height;//窗体图标大小
        public int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        private int m_Width;//窗体图标大小
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        /// <summary>
        /// Kept when the CycleType attribute is empty or not a number.
        /// </summary>
        private Zalrilia.Apis.Data.CycleType m_DefaultCycle = Zalrilia.Apis.Data.CycleType.Day;
        public Zalrilia.Apis.Data.CycleType DefaultCycle
        {
            get { return m_DefaultCycle; }
            set { m_DefaultCycle = value; }
        }

        private string m_goodsCode;
        /// <summary>
        /// 商品编码
        /// </summary>
        public string GoodsCode
        {
            get { return m_goodsCode; }
            set { m_goodsCode = value; }
        }

        private string m_Exchange;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string Exchange
        {
            get { return m_Exchange; }
            set { m_Exchange = value; }
        }
    }
    /// <summary>
    /// Sorts FirstPageFrom entries by ascending Order, so an entry with Order 1 comes before one
    /// with Order 4.
    /// </summary>
    class OrderComparer : IComparer<FirstPageFrom>
    {
        #region IComparer Members

        public int Compare(FirstPageFrom x, FirstPageFrom y)
        {
            return x.Order.CompareTo(y.Order);
        }
        #endregion
    }
}
