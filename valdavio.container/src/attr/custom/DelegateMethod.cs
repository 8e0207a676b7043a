/*
 * Method attribute. Its explainer binds the marked method to its component and stores that
 * delegate in the public field delegateFieldName of the component registered under srcType.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    [AttributeUsage(AttributeTargets.Method)]
    [CustomIocAttr]
    [BindingExplainer(typeof(DelegateMethodExplainer), AttrTypeInfo.Method)]
    public class DelegateMethod : Attribute
    {
        public String delegateFieldName;
        public Type srcType;
        public DelegateMethod(Type type, String delegateFieldName)
        {
            this.srcType = type;
            this.delegateFieldName = delegateFieldName;
        }
    }
}
