/*
 * Explainer for IocInterface, bound with type scope, so ComponentManager calls ExplainType in the
 * first explain phase. It adds the component under interfaceType in the by-type table and replaces
 * any earlier entry, so when two components name one interface the one processed later is kept.
 */
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class IocInterfaceExplainer : AbsAttrExplainer
    {
        public override void ExplainEvent(EventInfo eInfo, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }

        public override void ExplainField(FieldInfo field, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }

        public override void ExplainMethod(MethodInfo method, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }

        public override void ExplainType(Type t, object src, Attribute attr)
        {
            IocInterface ic = attr as IocInterface;
            Type itype = ic.interfaceType;
            this.icm.AddType(itype, src);
        }
    }
}
