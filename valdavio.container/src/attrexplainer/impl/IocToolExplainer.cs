/*
 * Explainer for IocTool, reached through ExplainType in the type phase. It casts the component to
 * IocComponentTool and gives it the explainer's component manager. A component of another type
 * makes the cast yield null, and the resulting exception is caught and logged by
 * ComponentManager.Load.
 */
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using valdavio.container.manager.impl;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class IocToolExplainer : AbsAttrExplainer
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
            IocComponentTool ict = src as IocComponentTool;
            ict.SetCm(this.icm);
        }
    }
}
