/*
 * Fills a Resource-marked field on the source object with a component looked up by type or by id,
 * then writes the result into the field.
 */
using System;
using System.Reflection;
using valdavio.container.attrexplainer;
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using valdavio.container.manager.impl;
using valdavio.container.manager;
namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class ResourceExplainer : AbsAttrExplainer
    {
        public override void ExplainField(FieldInfo field, object src,Attribute attr)
        {
            Resource resource = attr as Resource;
            string injectComponentId = resource.componentId;
            object toInject = null;
            // An explicit componentId skips every type lookup and goes straight to GetById below.
            if (string.IsNullOrEmpty(injectComponentId))
            {
                if (resource.type == null)
                {
                    toInject = icm.GetByType(field.FieldType);
                    if (toInject == null)
                    {
                        Type t = field.FieldType;
                        // The fallback id is the type name with its first letter lowercased, e.g.
                        // UserService becomes userService.
                        injectComponentId = t.Name.Substring(0, 1).ToLower() + t.Name.Substring(1);
                    }
                }
                else
                {
                    toInject = icm.GetByType(resource.type);
                }
            }
            // Any type lookup that found nothing falls through to a lookup by id, and whatever
            // that returns is written, null included.
            if (toInject == null)
            {
                Console.WriteLine("field_name:" + field.Name + ",type:" + src.GetType().Name);
                toInject = icm.GetById(injectComponentId);
            }
            field.SetValue(src, toInject);
        }
    }
}
