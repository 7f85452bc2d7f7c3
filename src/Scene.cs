/*
 * Defines the scene types. Scene carries a Number and a Name with empty virtual Run, Next and
 * ShowTemplate hooks. WaitScene is the idle scene with Number Wait. LuckyScene keeps a list of
 * drawn Numbers along with lucky item, status and name-list properties, and has empty layout and
 * name-generation hooks.
 */
using System;
using System.Collections.Generic;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.BLL;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    public class Scene
    {
        public String Number { get; set; }
        public String Name { get; set; }
        public virtual void Run(float width, float height)
        {
        }
        public virtual void Next()
        {
        }
        public virtual void ShowTemplate(Control container)
        {
        }


    }

    [XmlInclude(typeof(WaitScene))]
    public class WaitScene : Scene
    {
        public WaitScene()
        {
            Name = "等待";
            Number = "Wait";
        }
        public override void Run(float width, float height)
        {
        }
    }

    public class LuckyScene : Scene
    {
        public LuckyScene()
        {
            Luckys = new List<Number>();
        }
        public bool IsGenerateResult = false; 

        public void Reset()
        {
            Luckys.Clear();
        }

        public List<Number> Luckys{get;set;}
        
        /// <summary>
        /// Skips a name that is already in Luckys. The check uses ==, which compares references
        /// unless Number overloads it, so separate objects with equal values would both be added.
        /// </summary>
        public void AddLuckyName(Number name)
        {
            foreach (Number curName in Luckys)
            {
                if(curName == name)
                {
                    return;
                }
            }
            Luckys.Add(name);
        }

        public List<String> WhiteNames
        {
            get;
            set;
        }

        public List<String> BlackNames
        {
            get;
            set;
        }

        public LuckyItem item { get; set; }
        public LuckyRunStatus Status { get; set; }
        public bool IsShowLuckyItem { get; set; }

        public LuckyItem liParent { get; set; }

        public void ExceptLuckyMans(bool isInInit)
        {
            foreach (var result in Global.schemaManager.Results)
            {
                if (!result.LuckyItem.IsAllowRepeatGoal)
                {
                    foreach (var goal in result.LuckyMans)
                    {
                    }
                }

            }
        }
        public virtual void CountLayout(int scrWidth, int scrHeight)
        {
        }

        public virtual void generateNames()
        {
        }
    }
}
