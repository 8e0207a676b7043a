/*
 * Field attribute that names a component by componentId, by type, or by neither. ResourceExplainer
 * handles it in the field phase, which runs after the type phase has added the AbsClass and
 * IocInterface registrations.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    [AttributeUsage(AttributeTargets.Field)]
    [CustomIocAttr]
    [BindingExplainer(typeof(ResourceExplainer), AttrTypeInfo.Field)]

    public class Resource : Attribute
    {
        public string componentId;
        public Type type;
        public Resource()
        {
        }
        public Resource(string componentId)
        {
            this.componentId = componentId;
        }
        public Resource(Type type)
        {
            this.type = type;
        }
    }
}
