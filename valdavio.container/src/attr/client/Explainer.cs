/*
 * Marks a class for ComponentManager to create and register as an attribute explainer.
 */
using System;

namespace valdavio.container.attr.client
{
    [AttributeUsage(AttributeTargets.Class)]
    public class Explainer: Attribute
    {
        public string explainerId;
    }
}
