/*
 * Component class attribute whose explainer registers the component under interfaceType during the
 * type phase, so a lookup by that interface returns this instance.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    [AttributeUsage(AttributeTargets.Class)]
    [CustomIocAttr]
    [BindingExplainer(typeof(IocInterfaceExplainer), AttrTypeInfo.Type)]
    public class IocInterface : Attribute
    {
        public Type interfaceType;
        public IocInterface(Type interfaceType)
        {
            this.interfaceType = interfaceType;
        }
    }
}
