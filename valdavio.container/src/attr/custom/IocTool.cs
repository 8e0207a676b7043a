/*
 * Component class attribute whose explainer hands the ComponentManager to the component, which it
 * treats as an IocComponentTool.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    [AttributeUsage(AttributeTargets.Class)]
    [CustomIocAttr]
    [BindingExplainer(typeof(IocToolExplainer), AttrTypeInfo.Type)]
    public class IocTool : Attribute
    {
        public IocTool()
        {
        }
    }
}
