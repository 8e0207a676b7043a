/*
 * One pending explanation: the attribute found, its explainer, the type or member it sits on, and
 * the component instance ComponentManager passes as src.
 */
using valdavio.container.attrexplainer;
using System;

namespace valdavio.container.manager.model
{
    public class AttrExplainModel<T>
    {
        public Attribute attr;
        public IAttrExplainer explainer;
        public T dest;
        public Object srcObj;
        public AttrExplainModel(Attribute attr, IAttrExplainer explainer,T dest,Object srcObj)
        {
            this.attr = attr;
            this.explainer = explainer;
            this.dest = dest;
            this.srcObj = srcObj;
        }
    }
}
