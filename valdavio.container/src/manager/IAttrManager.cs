/*
 * Registry that maps a pair of target kind and attribute type to the explainer handling it.
 */
using valdavio.container.attrexplainer;
using valdavio.container.manager.model;
using System;

namespace valdavio.container.manager
{
    /// <summary>
    /// 管理attr与explainer的映射关系，并提供通过Attr Class查找explainer的方法
    /// </summary>
    public interface IAttrManager
    {
        void Add(AttrTypeInfo ati, Type attr, IAttrExplainer explainer);
        /// <summary>
        /// Looks up the explainer by the same pair used in Add.
        /// </summary>
        IAttrExplainer FindExplainer(AttrTypeInfo ati, Type attr);
    }
}
