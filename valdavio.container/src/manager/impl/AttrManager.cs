/*
 * Maps attribute types to explainers in four tables, one per member kind. ComponentManager fills
 * it from BindingExplainer scopes while loading attributes. It then asks, for each attribute found
 * on a component's type, field, event or method, which explainer applies; a missing entry yields
 * null and the attribute is skipped.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer;
using valdavio.container.manager.model;
using System;
using System.Collections;

namespace valdavio.container.manager.impl
{
    public class AttrManager: IAttrManager
    {
        private Hashtable typeHt = new Hashtable();
        private Hashtable fieHt = new Hashtable();
        private Hashtable eventHt = new Hashtable();
        private Hashtable methodHt = new Hashtable();
        public void Add(AttrTypeInfo ati, Type attr, IAttrExplainer explainer)
        {
            // Each flag is tested separately, so a combined scope registers the explainer in
            // several tables; a repeated attribute type replaces the earlier explainer.
            if ((ati & AttrTypeInfo.Type) == AttrTypeInfo.Type)
            {
                typeHt[attr] = explainer;
            }
            if ((ati & AttrTypeInfo.Field) == AttrTypeInfo.Field)
            {
                fieHt[attr] = explainer;
            }
            if ((ati & AttrTypeInfo.Event) == AttrTypeInfo.Event)
            {
                eventHt[attr] = explainer;
            }
            if ((ati & AttrTypeInfo.Method) == AttrTypeInfo.Method)
            {
                methodHt[attr] = explainer;
            }
        }

        public IAttrExplainer FindExplainer(AttrTypeInfo ati, Type attr)
        {
            // Only the four single values listed match; any other value returns null.
            switch (ati)
            {
                case AttrTypeInfo.Type:
                    return (IAttrExplainer)typeHt[attr];
                case AttrTypeInfo.Field:
                    return (IAttrExplainer)fieHt[attr];
                case AttrTypeInfo.Event:
                    return (IAttrExplainer)eventHt[attr];
                case AttrTypeInfo.Method:
                    return (IAttrExplainer)methodHt[attr];
            }
            return null;
        }
    }
}
