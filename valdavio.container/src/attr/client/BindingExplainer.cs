using valdavio.container.attrexplainer;
using valdavio.container.manager.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.client
{
    /// <summary>
    /// 绑定解释器   
    /// 
    /// 可用于：
    /// 1. 用户自定义的attr 
    /// 值得注意的是：
    /// 1.可以在1级attr中使用2级attr
    /// 2. attr本身也可以使用attr
    /// 3. 例如@CustomIocAttr @BindingExplainer(typeof(MyOriginalAttrExplainer),AttrTypeInfo.Event) public class MyAttr : Attribute
    /// 
    /// MyAttr为2级attr，MyOriginalAttrExplainer 用于解释MyAttr
    /// <see cref="ComponentManager"/>
    /// <see cref="IAttrExplainer"/>
    /// <see cref="AbsAttrExplainer"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BindingExplainer: Attribute
    {
        public Type explainerType;
        public AttrTypeInfo scopeType;
        /// <summary>
        /// 解释器名称
        /// </summary>
        public string explainerId;

        /// <summary>
        /// The explainerType name gives the default explainer id with a lowercased first letter. An
        /// explicit explainerId takes precedence. scopeType is a flag set, so one attribute can be
        /// bound to several target kinds.
        /// </summary>
        public BindingExplainer(Type explainerType, AttrTypeInfo scopeType)
        {
            this.explainerType = explainerType;
            this.scopeType = scopeType;
        }
      
    }
}
