/*
 * Method attribute that can repeat on one method. Its explainer subscribes the marked method,
 * bound to its component, to the event eventName on the component registered under eventSrcType;
 * each instance wires one event.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.attr.custom
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    [CustomIocAttr]
    [BindingExplainer(typeof(EventMethodExplainer), AttrTypeInfo.Method)]
    public class EventMethod : Attribute
    {
        public String eventName;
        public Type eventSrcType;
        public EventMethod(Type type, String eventname)
        {
            this.eventSrcType = type;
            this.eventName = eventname;
        }
    }
}
