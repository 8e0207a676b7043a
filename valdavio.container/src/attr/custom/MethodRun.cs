/*
 * Method attribute carrying a sync flag for MethodRunExplainer. Its level, Lv4, sets where it
 * falls in the method-phase order, and that phase runs after the componentBeforeStart hook.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    /// <summary>
    /// 在组件初始化后运行
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [CustomIocAttr(CusAttrExplainLv.Lv4)]
    [BindingExplainer(typeof(MethodRunExplainer), AttrTypeInfo.Method)]
    public class MethodRun : Attribute
    {
        public bool sync;
        public MethodRun() { }

        public MethodRun(bool sync)
        {
            this.sync = sync;
        }
    }
}
