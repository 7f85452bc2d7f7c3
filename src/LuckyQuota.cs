/*
 * Represents a quota, a group name with a head count, and reads or writes a list of quotas as
 * Quota elements under one container node. The list methods are static; an instance holds only the
 * two values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 名额类
    /// </summary>
    public class LuckyQuota
    {
        public LuckyQuota( )
        {
        }

        /// <summary>
        /// Copies both values into a new instance, so editing the copy leaves the original
        /// unchanged.
        /// </summary>
        public LuckyQuota Clone()
        {
            return new LuckyQuota() { GroupName = this.GroupName, Count = this.Count } ;
        }
        /// <summary>
        /// 组名
        /// </summary>
        public String GroupName { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 从配置文件中读取对象
        /// </summary>
        /// <param name="node">要读取的XML的节点</param>
        /// <param name="name">节点的名，可传空</param>
        /// <returns></returns>
        public static List<LuckyQuota> LoadFromXml(XmlNode node, String name = "Quotas")
        {
            List<LuckyQuota> rtn = new List<LuckyQuota>();

            XmlNode xn = node.SelectSingleNode(name);
            // A missing container gives null rather than an empty list, so callers can tell an
            // unconfigured quota list (null) from an empty container (empty list).
            if (xn == null)
                return null;
            XmlNodeList xnl = xn.SelectNodes("Quota");
            if (xnl == null)
                return null;

            foreach (XmlNode qn in xnl)
            {
                LuckyQuota quota = new LuckyQuota();
                // A Quota element without attributes becomes an empty group name with a count of
                // 0.
                quota.GroupName = Xml.ReadStringAttributeValue(qn, "GroupName", "");
                quota.Count = Xml.ReadIntAttributeValue(qn, "Count", 0);
                rtn.Add(quota);
            }

            return rtn;
        }

        /// <summary>
        /// 将本实例保存为Xml节点
        /// </summary>
        /// <param name="document">XMLDOM的实例</param>
        /// <param name="name">节点名</param>
        /// <returns>返回构建好的XML节点</returns>
        public static XmlNode SaveToXml(XmlDocument document, List<LuckyQuota> quotas, String name = "Quotas")
        {
            // quotas must not be null; an empty list writes an empty container, which LoadFromXml
            // reads back as an empty list, not null.
            XmlNode rtnValue = document.CreateElement(name);
            foreach (LuckyQuota q in quotas)
            {
                XmlNode node = document.CreateElement("Quota");
                Xml.WriteStringAttributeValue(document, node, "GroupName", q.GroupName);
                Xml.WriteIntAttributeValue(document, node, "Count", q.Count);
                rtnValue.AppendChild(node);
            }

            /// 返回创建好的节点
            return rtnValue;
        }


    }
}
