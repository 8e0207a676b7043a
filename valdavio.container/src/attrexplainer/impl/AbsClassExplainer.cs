/*
 * Explainer for AbsClass. AbsClass binds it with type scope, so ComponentManager reaches it
 * through ExplainType in the first explain phase. ExplainType reads absType and adds the component
 * instance under that type, replacing any component already stored there.
 */
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class AbsClassExplainer : AbsAttrExplainer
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
            AbsClass ic = attr as AbsClass;
            Type absType= ic.absType;
            this.icm.AddType(absType, src);
        }
    }
}
