/*
 * Masks part of a winner's name with asterisks for display, using three settings kept as
 * attributes of one XML element: where hiding starts, how many characters it covers and from which
 * end HidePos counts. LoadFromXml and SaveToXml round-trip these settings, and HideString applies
 * them to a name.
 */
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 中奖名字相关显示。
    /// 显示：前置，后置 隐藏个数
    /// </summary>
    public class LuckyNameShow
    {
        public int HidePos { get; set; }
        public int HideCount { get; set; }
        public string HideDirection { get; set; }


        public LuckyNameShow()
        {

        }


        /// <summary>
        /// A missing element leaves HidePos and HideCount at 0, which HideString treats as no
        /// masking, and leaves HideDirection null.
        /// </summary>
        public static LuckyNameShow LoadFromXml(XmlNode nodeParent, string name)
        {
            XmlNode node = nodeParent.SelectSingleNode(name);
            LuckyNameShow ls = new LuckyNameShow();
            if (node != null)
            {
                ls.HidePos = Xml.ReadIntAttributeValue(node, "HidePos", 0);
                ls.HideCount = Xml.ReadIntAttributeValue(node, "HideCount", 0);
                ls.HideDirection = Xml.ReadStringAttributeValue(node, "HideDirection", "");
            }
            return ls;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteIntAttributeValue(document, node, "HidePos",this.HidePos);
            Xml.WriteIntAttributeValue(document, node, "HideCount", this.HideCount);
            // A null direction writes no attribute; reading it back then gives the default empty
            // string, which HideString treats like any value other than Before.
            if (this.HideDirection != null)
            {
                Xml.WriteStringAttributeValue(document, node, "HideDirection", this.HideDirection);
            }
            return node;
        }

        public string HideString(string name)
        {
            string result = "";

            string HideDirection = this.HideDirection;
            int HidePos = this.HidePos;
            int HideCount = this.HideCount;

            if (HidePos > 0)
            {

                //123456 从第四个数开始隐，隐藏3，则变成了  123***
                //123	   从第四个数开始隐，隐藏3，则变成了   123
                //12		从第三个数开始隐，隐藏3，则变成了   12

                //计算偏移
                int hStart = 0;
                // Before counts HidePos from the start. Any other value counts from the end, so
                // the hidden run ends HidePos - 1 characters before the last one: for 123456 with
                // HidePos 2 and HideCount 2, hStart is 6 - 2 - 2 + 1 = 3, giving 123**6.
                if (HideDirection == "Before")
                {
                    hStart = HidePos - 1;
                }
                else
                {
                    hStart = name.Length - HidePos - HideCount + 1;
                }

                if (hStart < 0)
                {
                    hStart = 0;
                }


                // When hStart is at or past the end, the whole name is kept and the steps below
                // add nothing, so 12 with HidePos 3 under Before stays 12.
                if (name.Length > hStart)
                {
                    result = name.Substring(0, hStart);
                }
                else
                {
                    result = name;
                }



                //从hStart开始隐藏，
                for (int i = hStart; i < hStart + HideCount; ++i)
                {
                    if (name.Length > i)
                    {
                        result += "*";
                    }
                }
                if (name.Length > hStart + HideCount)
                {
                    result += name.Substring(hStart + HideCount);
                }
            }
            else
            {
                result = name;
            }

            return result;
        }
    }
}
