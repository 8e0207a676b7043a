/*
 * Contract for handlers that act on one attribute found on a type, field, method or event of a
 * source object, with the ComponentManager supplied beforehand through SetIComponentManager.
 */
using valdavio.container.manager.impl;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer
{
    public interface IAttrExplainer
    {
        void SetIComponentManager(ComponentManager icm);
        void ExplainType(Type t, object src, Attribute attr);
        void ExplainField(FieldInfo field ,object src, Attribute attr);
        void ExplainMethod(MethodInfo method , object src, Attribute attr);
        void ExplainEvent(EventInfo eInfo, object src, Attribute attr);
    }
}
