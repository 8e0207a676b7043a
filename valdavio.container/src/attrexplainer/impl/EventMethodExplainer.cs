/*
 * Explainer for EventMethod, bound with method scope. It finds the component registered under
 * eventSrcType, looks up the named event on it, and subscribes the marked method bound to its own
 * component.
 */
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class EventMethodExplainer : AbsAttrExplainer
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
            EventMethod em = attr as EventMethod;
            Type type = em.eventSrcType;
            var dest = icm.GetByType(type);
            // The event is looked up on the runtime type of the registered object, not on
            // eventSrcType, so events declared only on a subclass are found; only public events
            // match.
            EventInfo eInfo = dest.GetType().GetEvent(em.eventName);
            // The method must fit the event's handler signature or CreateDelegate throws;
            // ComponentManager catches and logs that.
            Delegate d = Delegate.CreateDelegate(eInfo.EventHandlerType, src, method);
            eInfo.AddEventHandler(dest, d);

        }

        public override void ExplainType(Type t, object src, Attribute attr)
        {
            throw new NotImplementedException();
        }
    }
}
