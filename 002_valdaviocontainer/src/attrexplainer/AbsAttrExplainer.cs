using valdavio.container.manager.impl;
using System;
using System.Reflection;

namespace valdavio.container.attrexplainer
{
    /// <summary>
    /// 一个好的命名习惯是start Name of class
    /// </summary>
    public abstract class AbsAttrExplainer : IAttrExplainer
    {
        public ComponentManager icm;
        public void SetIComponentManager(ComponentManager icm)
        {
            this.icm = icm;
        }
        public abstract void ExplainEvent(EventInfo eInfo, object src, Attribute attr);
        public abstract void ExplainField(FieldInfo field, object src, Attribute attr);
        public abstract void ExplainMethod(MethodInfo method, object src, Attribute attr);
        public abstract void ExplainType(Type t, object src, Attribute attr);
    }
}
