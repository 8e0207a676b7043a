/*
 * Component class attribute whose explainer, during the type phase, also registers the component
 * under absType, so lookups by that type return it.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    [AttributeUsage(AttributeTargets.Class)]
    [CustomIocAttr]
    [BindingExplainer(typeof(AbsClassExplainer), AttrTypeInfo.Type)]
    public class AbsClass : Attribute
    {
        public Type absType;
        public AbsClass(Type absType)
        {
            this.absType = absType;
        }
    }
}
