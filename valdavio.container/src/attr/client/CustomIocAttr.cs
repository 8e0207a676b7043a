/*
 * Marks an attribute class as one the container explains; cael is the level ComponentManager sorts
 * attribute explanations by, lower underlying values first.
 */
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.client
{
    /// <summary>
    /// 用户自定义attr msg时使用
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomIocAttr : Attribute
    {
        public CusAttrExplainLv cael = CusAttrExplainLv.DeFault;
        public CustomIocAttr()
        {
        }
        public CustomIocAttr(CusAttrExplainLv cael)
        {
            this.cael = cael;
        }
    }
}
