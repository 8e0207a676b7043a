/*
 * Explainer for DelegateMethod. It is bound with method scope, so ComponentManager calls
 * ExplainMethod in the final phase, after the type registrations and the componentBeforeStart
 * hook.
 */
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class DelegateMethodExplainer : AbsAttrExplainer
    {
        public override void ExplainField(FieldInfo field, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }

        public override void ExplainMethod(MethodInfo method, object src, Attribute attr)
        {
            DelegateMethod dm = attr as DelegateMethod;
            Type type = dm.srcType;
            // GetField with no flags finds only public fields. A missing name leaves f null, and
            // the resulting exception is caught and logged by ComponentManager.Load.
            var f= type.GetField(dm.delegateFieldName);
            // The delegate is bound to src, the component carrying the method; its signature must
            // match the field's delegate type or CreateDelegate throws.
            var d = Delegate.CreateDelegate(f.FieldType, src, method);
            var srcObj = icm.GetByType(type);
            f.SetValue(srcObj, d);
        }

        public override void ExplainType(Type t, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }
        public override void ExplainEvent(EventInfo eInfo, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }
    }
}
