/*
 * Base for attribute explainers, holding the ComponentManager that LoadAttrExplainers passes in
 * after creating each explainer. Each Explain hook throws unless overridden, so a subclass
 * overrides only the member kinds its attribute is bound to.
 */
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
        /// <summary>
        /// Load catches and logs what these hooks throw, so a hook left unoverridden stops only
        /// that one attribute's interpretation.
        /// </summary>
        public virtual void ExplainEvent(EventInfo eInfo, object src, Attribute attr) { throw new NotImplementedException(); }
        public virtual void ExplainField(FieldInfo field, object src, Attribute attr) { throw new NotImplementedException(); }
        public virtual void ExplainMethod(MethodInfo method, object src, Attribute attr) { throw new NotImplementedException(); }
        public virtual void ExplainType(Type t, object src, Attribute attr) { throw new NotImplementedException(); }
    }
}
