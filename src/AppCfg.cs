using DevOperate;
using System;
using System.Collections.Generic;
using System.Xml;
using WpfApp.Properties;

namespace WpfApp.Operation
{
    /// <summary>
    /// 应用配置
    /// </summary>
    public class AppCfg
    {
        /// <summary>
        /// 配置名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        public uint ProID { get; set; }
        /// <summary>
        /// 版本日期
        /// </summary>
        public string VerDate { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string Ver { get; set; }
        /// <summary>
        /// 界面主题，渐变色
        /// </summary>
        public string Theme { get; set; }
        /// <summary>
        /// 是否隐藏面板
        /// </summary>
        public bool HidePanel { get; set; }
        /// <summary>
        /// 公司
        /// </summary>
        public string Company { get; set; }
        /// <summary>
        /// 程序名称
        /// </summary>
        public string Programname { get; set; }
        /// <summary>
        /// 连接方式
        /// </summary>
        public string Connecttype { get; set; }
        /// <summary>
        /// 是否是网络版
        /// </summary>
        public bool Networkedition { get; set; }
        /// <summary>
        /// 公司主页
        /// </summary>
        public string Homepage { get; set; }
        /// <summary>
        /// 版权
        /// </summary>
        public string Copyright { get; set; }
        /// <summary>
        /// 可配置串口参数
        /// </summary>
        public bool SetComPara { get; set; }
        /// <summary>
        /// 允许虚拟仪器
        /// </summary>
        public bool AllowVirtual { get; set; }
        /// <summary>
        /// 显示主对话框Logo
        /// </summary>
        public bool Showmainlogo { get; set; }
        /// <summary>
        /// 显示左边列表的Logo
        /// </summary>
        public bool Showlistlogo { get; set; }
        /// <summary>
        /// Filled from the config's title, company and programname attributes, else the project's.
        /// </summary>
        public string AssemblyProduct { get; set; }
        /// <summary>
        /// Set from the config element's company attribute, falling back to the project's. The
        /// parse already requires that attribute, so in practice this equals Company.
        /// </summary>
        public string AssemblyCompany { get; set; }
        /// <summary>
        /// Set from the config's programname attribute, falling back to the project's. That
        /// attribute is also required by the parse, so this matches Programname.
        /// </summary>
        public string AssemblyTitle { get; set; }
        /// <summary>
        /// 主界面图标点击可选择皮肤
        /// </summary>
        public bool MainIcoClickToSelect { get; set; }
        /// <summary>
        /// 通道分析多选功能
        /// </summary>
        public bool ChannelMultiSelect { get; set; }
        /// <summary>
        /// 是否在左上角显示公司Logo
        /// </summary>
        public bool ShowTopLeftLogo { get; set; }

        /// <summary>
        /// 隐藏投影功能
        /// </summary>
        public bool HideCamera { get; set; }

        /// <summary>
        /// Holds the same text as Ver, which is the config version with any date attribute
        /// appended.
        /// </summary>
        public string AssemblyVersion { get; set; }
        public string AssemblyFileVersion { get; set; }

        /// <summary>
        /// Set to "V" plus the project's programversion attribute, or left empty if that attribute
        /// is absent. It is the fallback version for config elements that lack their own
        /// programversion.
        /// </summary>
        public static string MainVersion = "";

        /// <summary>
        /// Keyed by each config's name attribute. If two config elements share a name, the later
        /// one replaces the earlier.
        /// </summary>
        private static Dictionary<string, AppCfg> sAppConfigMap = new Dictionary<string, AppCfg>();
        /// <summary>
        /// Nothing in this class assigns it, so it stays null until other code sets it.
        /// </summary>
        public static AppCfg CurrentAppConfig { get; set; }

        /// <summary>
        /// Returns the config stored under the exact name given, or null when no config element
        /// used that name.
        /// </summary>
        public static AppCfg GetAppConfig(string name)
        {
            AppCfg appcfg;
            // On a miss, TryGetValue already leaves appcfg as null, so the explicit assignment
            // below changes nothing.
            if (!sAppConfigMap.TryGetValue(name, out appcfg))
            {
                appcfg = null;
            }
            return appcfg;
        }
        /// <summary>
        /// Runs once, before the first use of any static member. Any exception here, such as a
        /// missing required attribute or an unparsable number or flag, surfaces as a
        /// TypeInitializationException, and the type cannot be used afterwards.
        /// </summary>
        static AppCfg()
        {
            // LoadXml throws if the resource text is not well-formed XML.
            string xmlstr = Resources.Config;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(xmlstr);
            string copyright = "";
            string title = "";
            string product = "";
            string company = "";
            // The document element must be named project. Otherwise this returns null and the next
            // line throws.
            XmlNode xmlproject = xmldoc.SelectSingleNode("project");
            // Only direct config children of project are read.
            XmlNodeList xmlconfig = xmlproject.SelectNodes("config");
            XmlAttribute xver = xmlproject.Attributes["programversion"];
            XmlAttribute xcopyright = xmlproject.Attributes["copyright"];
            // The project's title attribute becomes the default product, and its programname
            // attribute becomes the default title.
            XmlAttribute xproduct = xmlproject.Attributes["title"];
            XmlAttribute xcompany = xmlproject.Attributes["company"];
            XmlAttribute xtitle = xmlproject.Attributes["programname"];
            if (xver != null)
            {
                MainVersion = "V" + xver.Value;
            }
            if (xcopyright != null)
            {
                copyright = xcopyright.Value;
            }
            if (xtitle != null)
            {
                title = xtitle.Value;
            }
            if (xcompany != null)
            {
                company = xcompany.Value;
            }
            if (xproduct != null)
            {
                product = xproduct.Value;
            }
            for (int i = 0; i < xmlconfig.Count; i++)
            {
                // These five attributes are required: reading Value on a missing one throws a
                // NullReferenceException.
                string name = xmlconfig[i].Attributes["name"].Value;
                string devname = xmlconfig[i].Attributes["devname"].Value;
                string proid = xmlconfig[i].Attributes["proid"].Value;
                string company1 = xmlconfig[i].Attributes["company"].Value;
                string programname1 = xmlconfig[i].Attributes["programname"].Value;

                // Optional attributes start as empty strings or false, and keep those values when
                // the attribute is absent.
                string ver = "";
                string date = "";
                string product1 = "";
                string theme = "";
                string href = "";
                bool hidepanel = false;

                // Per-config copies of the project-level defaults, which the config's own
                // attributes replace below.
                string copyright1 = copyright;
                string title1 = title;
                string company2 = company;
                string product2 = product;

                bool javascriptselectico = false;
                bool channelmultiselect = false;
                bool showtopleftlogo = false;
                bool hidecamera = false;
                XmlAttribute xver1 = xmlconfig[i].Attributes["programversion"];
                XmlAttribute xdate = xmlconfig[i].Attributes["date"];
                XmlAttribute xhidepanel = xmlconfig[i].Attributes["hidepanel"];
                XmlAttribute xtheme = xmlconfig[i].Attributes["theme"];
                XmlAttribute xtitle1 = xmlconfig[i].Attributes["title"];
                XmlAttribute xhref = xmlconfig[i].Attributes["href"];
                XmlAttribute xcopyright1 = xmlconfig[i].Attributes["copyright"];
                XmlAttribute xcompany2 = xmlconfig[i].Attributes["company"];
                XmlAttribute xtitle2 = xmlconfig[i].Attributes["programname"];
                XmlAttribute xjavascriptselectico = xmlconfig[i].Attributes["javascriptselectico"];
                XmlAttribute xsetcomPara = xmlconfig[i].Attributes["setcomPara"];
                XmlAttribute xmainlogourl = xmlconfig[i].Attributes["mainlogourl"];
                XmlAttribute xhidecamera = xmlconfig[i].Attributes["hidecamera"];
                if (xver1 != null) ver = xver1.Value;
                if (xdate != null) date = xdate.Value;
                if (xtitle1 != null) product1 = xtitle1.Value;
                if (xtheme != null) theme = xtheme.Value;
                if (xhref != null) href = xhref.Value;
                // Optional flags go through DataOpr.ToBoolean, with false passed as the fallback
                // argument.
                if (xhidepanel != null) hidepanel = DataOpr.ToBoolean(xhidepanel.Value, false);
                if (xcopyright1 != null) copyright1 = xcopyright1.Value;
                if (xtitle1 != null) product2 = xtitle1.Value;
                if (xcompany2 != null) company2 = xcompany2.Value;
                if (xtitle2 != null) title1 = xtitle2.Value;

                if (xjavascriptselectico != null) javascriptselectico = DataOpr.ToBoolean(xjavascriptselectico.Value, false);
                if (xsetcomPara != null) channelmultiselect = DataOpr.ToBoolean(xsetcomPara.Value, false);
                if (xmainlogourl != null) showtopleftlogo = DataOpr.ToBoolean(xmainlogourl.Value, false);
                if (xhidecamera != null) hidecamera = DataOpr.ToBoolean(xhidecamera.Value, false);
                // A config with no title, or an empty one, gets this built-in string. AllowVirtual
                // is true only when product1 equals it, so such configs, and any whose title is
                // exactly this string, allow virtual instruments.
                if (product1 == "") product1 = "SC040520-2 H004 MK2";
                // For example, with project programversion "1.2" and no config programversion, ver
                // becomes "V1.2". A date attribute d then makes it "V1.2 d".
                if (ver == "") ver = MainVersion;
                if (date != "") ver = ver + " " + date;

                // The ver attribute feeds VerDate and is separate from programversion. It is
                // required, as is connecttype.
                string verdate = xmlconfig[i].Attributes["ver"].Value;
                string connecttype = xmlconfig[i].Attributes["connecttype"].Value;
                // These four flags are required and use Convert.ToBoolean, which accepts only
                // "True" or "False" (case-insensitive, surrounding whitespace allowed). Any other
                // text throws a FormatException.
                bool networkedition = Convert.ToBoolean(xmlconfig[i].Attributes["networkedition"].Value);
                bool setcomsetting = Convert.ToBoolean(xmlconfig[i].Attributes["setcomsetting"].Value);
                bool showmainlogo = Convert.ToBoolean(xmlconfig[i].Attributes["showmainlogo"].Value);
                bool showlistlogo = Convert.ToBoolean(xmlconfig[i].Attributes["showlistlogo"].Value);

                // ProID is parsed as a decimal unsigned 32-bit value. A negative number, or one
                // above 4294967295, throws an OverflowException.
                AppCfg appinfo = new AppCfg() {
                    Name = name,
                    DevName = devname,
                    ProID = Convert.ToUInt32(proid),
                    Ver = ver,
                    Company = company1,
                    Theme = theme,
                    Programname = programname1,
                    HidePanel = hidepanel,
                    VerDate = verdate,
                    Connecttype = connecttype,
                    Networkedition = networkedition,
                    AllowVirtual = product1 == "SC040520-2 H004 MK2",
                    SetComPara = setcomsetting,
                    Showmainlogo = showmainlogo,
                    Showlistlogo = showlistlogo,
                    Homepage=href,
                    Copyright=copyright1,
                    AssemblyProduct=product2,
                    AssemblyCompany=company2,
                    AssemblyTitle=title1,
                    MainIcoClickToSelect= javascriptselectico,
                    ChannelMultiSelect= channelmultiselect,
                    ShowTopLeftLogo= showtopleftlogo,
                    HideCamera= hidecamera,
                    AssemblyVersion= ver,
                    AssemblyFileVersion= ver
                };
                // Indexer assignment, not Add, so a repeated name overwrites the earlier entry
                // instead of throwing.
                sAppConfigMap[name] = appinfo;
            }
        }
    }
}
