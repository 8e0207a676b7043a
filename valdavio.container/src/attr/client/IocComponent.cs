/*
 * Marks a class the container instantiates at load. componentId names it and defaults to the class
 * name with a lowercased first letter; genericTypes close a generic class first.
 */
using System;

namespace valdavio.container.attr.client
{
    [AttributeUsage(AttributeTargets.Class)]
    public class IocComponent: Attribute
    {
        public string componentId;
        public Type[] genericTypes;
        public IocComponent()
        {

        }

        public IocComponent(params Type[] genericTypes)
        {
            this.genericTypes = genericTypes;
        }

        public IocComponent(string componentId)
        {
            this.componentId = componentId;
        }
    }
}
